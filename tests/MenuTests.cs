/*
 * Checks the menu-side managers: the social bonuses, claimed bonuses at start, cross promotion,
 * the daily gift, and the score and collectables display with its floating score texts. Opened
 * links are checked through the Application stub, which prints each address, captured with
 * Printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Looks only at each button's first child, so a button whose own object is active still counts
    /// as hidden.
    /// </summary>
    static bool Hidden(GameObject[] buttons) => buttons.All(b => !b.transform.GetChild(0).gameObject.activeSelf);

    [Fact]
    public void EachSocialBonusPaysFiftyOnceAndOpensItsLinkEveryTime()
    {
        Engine.RunFrame();
        string printed = Printed(() =>
        {
            // Each bonus is taken twice. A total of 150 means three payments of 50, and three
            // pieces when the output is split by a site's name means that link opened twice.
            for (int i = 0; i < 2; i++)
            {
                scene.bonusManager.GetFacebookBonus();
                scene.bonusManager.GetInstaBonus();
                scene.bonusManager.GetTwitterBonus();
            }
        });
        Assert.Equal("150", scene.uiController.collectablesText.text);
        Assert.All(new[] { "facebook.com", "instagram.com", "twitter.com" }, site => Assert.Equal(3, printed.Split(site).Length));
        // Claimed bonuses should hide their buttons, while the untouched rate buttons stay shown.
        Assert.True(Hidden(scene.bonusManager.fbButtons) && Hidden(scene.bonusManager.instaButtons) && Hidden(scene.bonusManager.twitterButtons));
        Assert.False(Hidden(scene.bonusManager.rateButtons));
    }

    [Fact]
    public void ClaimedBonusesAreHiddenAtStart()
    {
        // One bonus is marked through the data controller and the rate bonus directly under its
        // key; both should be hidden on the first frame, and the other two shown.
        scene.dataController.saveFacebookBonus(1);
        PlayerPrefs.SetInt("RateBonus", 1);
        Engine.RunFrame();
        Assert.True(Hidden(scene.bonusManager.fbButtons) && Hidden(scene.bonusManager.rateButtons));
        Assert.False(Hidden(scene.bonusManager.twitterButtons) || Hidden(scene.bonusManager.instaButtons));
    }

    [Fact]
    public void OnePromoIsShownAtStartAndEachButtonOpensItsStoreLink()
    {
        Engine.RunFrame();
        // Exactly one promo child should be active.
        Assert.Single(scene.Children(scene.crossPromoManager.crossPromoParent), p => p.activeSelf);
        string printed = Printed(() => { scene.crossPromoManager.hattrickShotCrossPromo(); scene.crossPromoManager.fruitSwingCrossPromo(); });
        Assert.Contains("market://details?id=com.example.promogameone", printed);
        Assert.Contains("market://details?id=com.example.promogametwo", printed);
    }

    [Fact]
    public void TheDailyGiftPaysSavesTheDateAndHidesTheButton()
    {
        // A gift date long past should make the button show on the first frame.
        PlayerPrefs.SetString("LastGiftDate", "2000-01-01");
        Engine.RunFrame();
        Assert.True(scene.dailyGift.dailyGiftButton.activeSelf);
        scene.dailyGift.takeDailyGift();
        // The gift should pay 20, starting from no collectables.
        Assert.Equal("20", scene.uiController.collectablesText.text);
        Assert.False(scene.dailyGift.dailyGiftButton.activeSelf);
        Assert.False(scene.dataController.giftToday());
    }

    [Fact]
    public void TheDailyGiftButtonIsHiddenWhenTodaysGiftIsTaken()
    {
        // A date saved before the first frame should mean the button starts hidden.
        scene.dataController.saveLastGiftDate();
        Engine.RunFrame();
        Assert.False(scene.dailyGift.dailyGiftButton.activeSelf);
    }

    [Fact]
    public void ScoreAndCollectablesAreShownAndTheScoreAnimationReadsThePointsWithTheCombo()
    {
        // The 7 saved before start should show on the first frame; the additions then count on top
        // of it.
        scene.dataController.saveCollectables(7);
        Engine.RunFrame();
        Assert.Equal("0", scene.uiController.scoreText.text);
        Assert.Equal("7", scene.uiController.collectablesText.text);
        scene.uiController.AddScore(2);
        scene.uiController.AddCollectables(3);
        Assert.Equal("2", scene.uiController.scoreText.text);
        Assert.Equal("10", scene.uiController.collectablesText.text);

        // Judging by the expected texts, the first argument is the combo: 1 shows just "+1", while
        // 2 appends " x2".
        scene.uiController.createScoreAnim(1, false, 1, false);
        scene.uiController.createScoreAnim(2, false, 1, false);
        Assert.Equal(new[] { "+1", "+1 x2" }, ScoreAnims.Select(t => t.text));
        Assert.All(ScoreAnims, t => Assert.True(t.gameObject.activeSelf));
        // Both texts should be gone after 1.1 seconds.
        scene.RunSeconds(1.1f);
        Assert.Empty(ScoreAnims);
    }
}
