/*
 * Checks circles through the spawner and level manager. Circles should shrink and turn while
 * started and hold while stopped. A circle at its smallest size should score once and be replaced.
 * Each new circle should draw behind the last, and a spent budget should spawn nothing. The tests
 * also cover timed upgrades, obstacles placed into numbered areas, and the next level starting
 * once every circle is destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CircleTests : SceneTest
{
    [Fact]
    public void CirclesShrinkAndTurnWhileStartedAndHoldWhenStopped()
    {
        StartRound();
        CircleSize circle = Circles[0].GetComponent<CircleSize>();
        // Read before one second runs; the asserts expect size to drop by 0.1 and the z angle by
        // 20 degrees per second, with localScale.x equal to size / 10.
        float size = circle.size, turn = circle.transform.rotation.eulerAngles.z;
        scene.RunSeconds(1f);
        Assert.Equal(size - 0.1f, circle.size, 3);
        Assert.Equal(circle.size / 10, circle.transform.localScale.x, 4);
        Assert.Equal(turn - 20f, circle.transform.rotation.eulerAngles.z, 1);

        scene.circleSpawn.stopCircles();
        size = circle.size;
        scene.RunSeconds(1f);
        Assert.Equal(size, circle.size);
        // continueCircles should add 1 to the held size and set start again.
        scene.circleSpawn.continueCircles();
        Assert.Equal(size + 1, circle.size);
        Assert.True(circle.start);
    }

    [Fact]
    public void ACircleDisappearsOnceAtTheSmallestSizeAndTheEndOfItsClipReplacesIt()
    {
        scene.levelmanager.level = 2;
        StartRound();
        GameObject circle = Circles[0];
        // Set close to the smallest size so it is reached almost at once. The circle should
        // outlive 0.4 seconds, then by 0.6 seconds be gone, scored once and replaced.
        circle.GetComponent<CircleSize>().size = 2.201f;
        scene.RunSeconds(0.4f);
        Assert.Contains(circle, Circles);
        scene.RunSeconds(0.2f);
        Assert.Equal("1", scene.uiController.scoreText.text);
        Assert.DoesNotContain(circle, Circles);
        Assert.Equal(5, Circles.Length);
    }

    [Fact]
    public void NewGameSpawnsWithinTheBudgetEachBehindTheLastAndNothingOnceItIsSpent()
    {
        StartRound();
        // The next assert needs these strictly falling in spawn order, so each new circle sorts
        // behind the one before.
        int[] layers = Circles.Select(c => c.GetComponent<SpriteRenderer>().sortingOrder).ToArray();
        Assert.Equal(5, layers.Length);
        Assert.Equal(layers.OrderByDescending(l => l).Distinct(), layers);

        // A second newGame right after the first should spawn nothing, the round's budget being
        // spent.
        scene.circleSpawn.newGame();
        Engine.RunFrame();
        Assert.Empty(Circles);
    }

    [Fact]
    public void OneUpgradeAppearsAtATimeAfterItsDelay()
    {
        StartRound();
        // No upgrade by 4.9 seconds but one by 19.9, so the delay falls between them.
        scene.RunSeconds(4.9f);
        Assert.Empty(Upgrades);
        scene.RunSeconds(15f);
        Assert.Contains(Assert.Single(Upgrades).tag, new[] { "time", "rocket", "shield" });
        // A direct SpawnUpgrade call is expected to leave no upgrade after the next frame.
        scene.circleSpawn.SpawnUpgrade();
        Engine.RunFrame();
        Assert.Empty(Upgrades);
    }

    [Fact]
    public void ObstaclesGoIntoTheirAreasAndAreRemoved()
    {
        Engine.RunFrame();
        Transform areas = scene.circleSpawn.obsticaleParent.transform;
        // Arguments (1, 2) should place obsticale1 in area 2, while the out-of-range (9, 9) is
        // expected to land as obsticale0 in area 0.
        scene.circleSpawn.SpawnObsticale(1, 2);
        scene.circleSpawn.SpawnObsticale(9, 9);
        Assert.Equal("obsticale1(Clone)", areas.GetChild(2).GetChild(0).gameObject.name);
        Assert.Equal("obsticale0(Clone)", areas.GetChild(0).GetChild(0).gameObject.name);
        Assert.True(areas.GetChild(2).GetChild(0).gameObject.activeSelf);

        scene.circleSpawn.removeObsticales();
        // Children are counted only after a frame, giving the removal a frame to take effect.
        Engine.RunFrame();
        Assert.Equal(0, areas.GetChild(0).childCount + areas.GetChild(2).childCount);
    }

    [Fact]
    public void DestroyingALevelsCirclesStartsTheNextLevelWithALargerBudgetAndItsObstacle()
    {
        StartRound();
        // Hitting each circle's white part clears the first level.
        foreach (GameObject circle in Circles) Hit(circle.transform.GetChild(0).gameObject);
        Assert.Equal(2, scene.levelmanager.level);
        // Level 2 should report a budget of 10 while only 5 circles are on screen, each with its
        // white part active.
        Assert.Equal(10, scene.levelmanager.getCirclesToSpawn());
        Assert.Equal(5, Circles.Length);
        Assert.All(Circles, c => Assert.True(c.transform.GetChild(0).gameObject.activeSelf));
        Transform areas = scene.circleSpawn.obsticaleParent.transform;
        // Exactly one obstacle, and it should be in the first of the four areas.
        Assert.Equal(new[] { 1, 0, 0, 0 }, areas.Cast<Transform>().Select(a => a.childCount));
    }
}
