/*
 * Drives the ball script with simulated collisions and triggers, then checks what each contact
 * changes: speed kept between 2 and 3, blue circles needing two hits, shield and rocket each
 * taking the next circle hit, and lines, walls and obstacles changing the combo and the bounce
 * pitch. It also checks that white parts and collectables score and that bonus parts replace a
 * circle. Most tests call StartRound first so that circles exist, and Hit and Touch each run a
 * frame after the contact, so the asserts see the settled result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BallTests : SceneTest
{
    [Fact]
    public void TheStartForceGivesSpeedTwoAndSpeedIsHeldBetweenTwoAndThree()
    {
        Engine.RunFrame();
        Rigidbody2D body = scene.ball.GetComponent<Rigidbody2D>();
        // A fresh ball should move at speed 2 after one frame, checked to three decimal places.
        Assert.Equal(2.0, body.velocity.magnitude, 3);

        // Speeds of 10 and then 0.5 test both ends of the clamp: one frame should bring the first
        // down to exactly 3 and the second up to exactly 2.
        body.velocity = new Vector2(0, 10);
        Engine.RunFrame();
        Assert.Equal(3.0, body.velocity.magnitude, 3);
        body.velocity = new Vector2(0.5f, 0);
        Engine.RunFrame();
        Assert.Equal(2.0, body.velocity.magnitude, 3);
    }

    [Fact]
    public void ABlueCircleTurnsRedAndThenEndsTheGameAndNextLevelPutsTheBallBack()
    {
        StartRound();
        GameObject blue = Circles.First(c => c.tag == "blueCircle");
        // A non-zero combo is set so that its reset to 0 by the first hit can be seen.
        scene.ball.combo = 3;
        // The first hit should turn the blue circle red and retag it as "circle". The second hit
        // on the same object then acts as an ordinary circle hit and ends the game.
        Hit(blue);
        Assert.Equal(Color.red, blue.GetComponent<SpriteRenderer>().color);
        Assert.Equal("circle", blue.tag);
        Assert.Equal(0, scene.ball.combo);
        Assert.True(scene.ball.gameObject.activeSelf);

        Hit(blue);
        Assert.False(scene.ball.gameObject.activeSelf);
        Assert.True(Source("gameover").isPlaying);
        // Game over should also stop every circle, read through each CircleSize.start flag.
        Assert.All(Circles, c => Assert.False(c.GetComponent<CircleSize>().start));
        Assert.True(scene.uiController.gameOverPanel.activeSelf);

        // nextlevel should bring the ball back and place it at the origin.
        scene.ball.nextlevel();
        Assert.True(scene.ball.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, scene.ball.transform.position);
    }

    [Fact]
    public void AHeldShieldAbsorbsOneCircleHit()
    {
        StartRound();
        Touch(Copy(scene.circleSpawn.shieldPreflab));
        Assert.True(scene.ball.shield.activeSelf);
        GameObject circle = Circles.First(c => c.tag == "circle");

        // The first circle hit should use up the shield instead of the ball; the second, with no
        // shield left, should end the game.
        Hit(circle);
        Assert.True(scene.ball.gameObject.activeSelf);
        Assert.False(scene.ball.shield.activeSelf);
        Assert.True(Source("bounceShield").isPlaying);
        Hit(circle);
        Assert.False(scene.ball.gameObject.activeSelf);
    }

    [Fact]
    public void GivePlayerRocketGivesTheRocketThatDestroysTheNextCircle()
    {
        StartRound();
        // Giving a rocket should show only the rocket, not the shield as well.
        scene.ball.givePlayerRocket();
        Assert.True(scene.ball.rocket.activeSelf);
        Assert.False(scene.ball.shield.activeSelf);
        GameObject circle = Circles.First(c => c.tag == "circle");

        // The rocket should hide the circle and disable its collider at once and show a yellow
        // score text; the circle should be removed within two seconds.
        Hit(circle);
        Assert.True(scene.ball.gameObject.activeSelf);
        Assert.False(scene.ball.rocket.activeSelf);
        Assert.False(circle.GetComponent<SpriteRenderer>().enabled);
        Assert.False(circle.GetComponent<EdgeCollider2D>().enabled);
        Assert.Equal(Color.yellow, ScoreAnims.Single().color);
        scene.RunSeconds(2f);
        Assert.DoesNotContain(circle, Circles);

        // nextlevel should take back a rocket that was not used.
        scene.ball.givePlayerRocket();
        scene.ball.nextlevel();
        Assert.False(scene.ball.rocket.activeSelf);
    }

    [Fact]
    public void ALineVanishesIntoAShortLivedCopyAndRaisesTheBouncePitchUpToEleven()
    {
        StartRound();
        // Distinct endpoints let the copy's two positions be compared one by one.
        GameObject line = scene.Line(new Vector3(-1, 0, 0), new Vector3(1, 2, 0));
        Hit(line);
        Assert.DoesNotContain(line, Engine.objects);
        LineRenderer copy = Engine.objects.Single(o => o.name == "lineDisappear(Clone)").GetComponent<LineRenderer>();
        Assert.Equal(new Vector3(-1, 0, 0), copy.GetPosition(0));
        Assert.Equal(new Vector3(1, 2, 0), copy.GetPosition(1));
        Assert.Equal(0.1f, copy.endWidth);
        Assert.True(Source("bounce2").isPlaying);
        // The Social stub records progress by id; 100 means the line-bounce achievement was
        // reported complete.
        Assert.Equal(100.0, Social.reported["achievement_line_bounce"]);
        // The copy should be destroyed within 0.2 seconds.
        scene.RunSeconds(0.2f);
        Assert.DoesNotContain(copy.gameObject, Engine.objects);

        // The first line hit already played bounce2, so eleven more would pass bounce11 if the
        // pitch kept rising. Seeing no "not found" and bounce11 playing shows the pitch stops at
        // eleven.
        string printed = Printed(() => { for (int i = 0; i < 11; i++) Hit(scene.Line(Vector3.zero, Vector3.zero)); });
        Assert.DoesNotContain("not found", printed);
        Assert.True(Source("bounce11").isPlaying);
    }

    [Fact]
    public void AWallResetsTheComboAndAnObstacleTheComboAndThePitch()
    {
        StartRound();
        // A line hit first raises the pitch above bounce1. So after the wall, bounce1 not playing
        // shows that the wall resets only the combo.
        Hit(scene.Line(Vector3.zero, Vector3.zero));
        scene.ball.combo = 3;
        Hit(scene.backgroundManager.wallTop.gameObject);
        Assert.Equal(0, scene.ball.combo);
        Assert.False(Source("bounce1").isPlaying);

        scene.ball.combo = 3;
        // An obstacle copied from the first template; bounce1 playing shows that it resets the
        // pitch as well as the combo.
        Hit(Copy(scene.circleSpawn.obsticales.transform.GetChild(0).gameObject));
        Assert.Equal(0, scene.ball.combo);
        Assert.True(Source("bounce1").isPlaying);
    }

    [Fact]
    public void AWhitePartScoresAPointThroughItsCircle()
    {
        StartRound();
        GameObject circle = Circles[0];
        // The hit goes to the circle's first child, the white part; it should score 1 and set
        // combo 1, and the circle should stop simulating physics.
        Hit(circle.transform.GetChild(0).gameObject);
        Assert.Equal("1", scene.uiController.scoreText.text);
        Assert.Equal(1, scene.ball.combo);
        Assert.True(Source("perfect0").isPlaying);
        Assert.Equal("+1", ScoreAnims.Single().text);
        Assert.False(circle.GetComponent<Rigidbody2D>().simulated);
    }

    [Fact]
    public void ACollectableAddsOneAndTheNextOneSpawns()
    {
        Engine.RunFrame();
        // Exactly one collectable should exist after the first frame; touching it should replace
        // it with a different object.
        GameObject collectable = scene.Children(scene.circleSpawn.collecatbleParent).Single();
        Touch(collectable);
        Assert.Equal("1", scene.uiController.collectablesText.text);
        // The count must also be saved, not only shown.
        Assert.Equal(1, scene.dataController.loadCollectables());
        Assert.NotSame(collectable, scene.Children(scene.circleSpawn.collecatbleParent).Single());
        Assert.Equal(100.0, Social.reported["achievement_collectable"]);
    }

    [Fact]
    public void ShieldRocketAndTimeGiveTheirUpgrades()
    {
        StartRound();
        Touch(Copy(scene.circleSpawn.shieldPreflab));
        // Taking a rocket after a shield should leave only the rocket active.
        Touch(Copy(scene.circleSpawn.rocketPreflab));
        Assert.True(scene.ball.rocket.activeSelf);
        Assert.False(scene.ball.shield.activeSelf);
        // Within twenty seconds exactly one new upgrade should have spawned.
        scene.RunSeconds(20f);
        Assert.Single(Upgrades);

        // After the time upgrade, the rocket and the spawned upgrade should both be gone. The ball
        // should run at 0.1 after 1.5 seconds, and 20 seconds later it should be back at 2 with a
        // new upgrade.
        Touch(Copy(scene.circleSpawn.timePreflab));
        Assert.False(scene.ball.rocket.activeSelf);
        Assert.Empty(Upgrades);
        Rigidbody2D body = scene.ball.GetComponent<Rigidbody2D>();
        scene.RunSeconds(1.5f);
        Assert.Equal(0.1, body.velocity.magnitude, 3);
        scene.RunSeconds(20f);
        Assert.Single(Upgrades);
        Assert.Equal(2.0, body.velocity.magnitude, 3);
    }

    [Fact]
    public void ABonusPartReplacesItsCircle()
    {
        // The level is raised before StartRound so that the round starts at level 2; the bonus
        // part touched below is the circle's second child.
        scene.levelmanager.level = 2;
        StartRound();
        GameObject circle = Circles[0];
        Touch(circle.transform.GetChild(1).gameObject);
        Assert.DoesNotContain(circle, Circles);
        Assert.Equal(5, Circles.Length);
        // The replacement should come last among the circles, at size 11 to one decimal, with a
        // green score text.
        Assert.Equal(11f, Circles.Last().GetComponent<CircleSize>().size, 1);
        Assert.Equal(Color.green, ScoreAnims.Single().color);
    }
}
