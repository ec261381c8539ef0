/*
 * Exercises the talent panel. Points and used points come from prefs, and each talent row shows a
 * level derived from its saved value. Tapping a row's button spends one point on that stat.
 * Holding a button repeats in bursts whose size follows the rebirth count, capped at 200 points a
 * burst, and gems can be traded for points.
 */
using UnityEngine;
using UnityStub;
using Xunit;

public class GiftTests : GameTest
{
    const string Rows = "operatePanel/giftPanel/scroll/content/";
    const string Points = "operatePanel/giftPanel/giftPoint/giftText";

    void OpenGifts()
    {
        Tap("operatePanel/bottomBar/giftPanelBtn");
    }

    string PointsText(int n)
    {
        // The baseLanguage[44] label followed by the number, as the points line shows it.
        return manager.baseLanguage[44] + n;
    }

    string Level(int n)
    {
        // Level fragment as it appears inside a talent row's text, with a leading space and a
        // trailing newline, so Contains matches a whole level and not a prefix of a larger one.
        return " " + manager.baseLanguage[49] + n + "\n";
    }

    [Fact]
    public void OpeningTheTalentPanelShowsPointsAndLevels()
    {
        StartGame();
        PlayerPrefs.SetInt("gift", 4);
        PlayerPrefs.SetInt("giftUse", 6);
        // These are saved values, not levels: 10 shows as level 2 of attack talent gift_2 and 0.03
        // as level 3 of speed talent gift_1, while giftSpirit 1 shows as level 1.
        PlayerPrefs.SetFloat("giftAtkPercent_2", 10);
        PlayerPrefs.SetFloat("giftAspd_1", 0.03f);
        PlayerPrefs.SetInt("giftSpirit", 1);
        OpenGifts();
        Assert.Equal(PointsText(4), TextOf(Points));
        Assert.Equal(manager.baseLanguage[45] + 6, TextOf("operatePanel/giftPanel/giftPoint/giftUseText"));
        Assert.StartsWith(manager.RaceShowSwitch(Race.Robot) + Level(2), TextOf(Rows + "atk/gift_2/text"));
        Assert.Contains(Level(3), TextOf(Rows + "aspd/gift_1/text"));
        Assert.Contains(Level(1), TextOf(Rows + "crystal/gift_1/text"));
        Assert.Contains(Level(0), TextOf(Rows + "atk/gift_0/text"));
    }

    [Fact]
    public void TappingATalentSpendsAPointOnTheStatItNames()
    {
        StartGame();
        PlayerPrefs.SetInt("gift", 5);
        OpenGifts();
        SoldierInfoItem human = manager.soldierInfoItemList[0];
        Tap(Rows + "atk/gift_0/btn");
        Tap(Rows + "atk/gift_0/btn");
        Tap(Rows + "atk/gift_1/btn");
        Tap(Rows + "aspd/gift_0/btn");
        Tap(Rows + "crystal/gift_0/btn");
        // Two levels of attack talent raise unit 0's attack from 10 to 11.
        Assert.Equal(manager.baseLanguage[1] + "11", TextOf("operatePanel/battleSoldier/content/#0/atkText"));
        // One speed talent level takes 0.01 off unit 0's 1.5 s interval, giving 1.49.
        Assert.Equal(1.49f, human.TotalAspd, 4);
        // Crystal talent gift_0 lifts Power output to 2 and leaves Spirit at 1.
        Assert.Equal(2, manager.crystalPanel.PowerProduceRate);
        Assert.Equal(1, manager.crystalPanel.SpiritProduceRate);
        Assert.EndsWith("\n产量+1，+5%", TextOf(Rows + "crystal/gift_0/text"));
        Assert.Contains(Level(2), TextOf(Rows + "atk/gift_0/text"));
        Assert.Equal(manager.baseLanguage[45] + 5, TextOf("operatePanel/giftPanel/giftPoint/giftUseText"));

        // No points left: nothing changes and the points pulse.
        Tap(Rows + "atk/gift_1/btn");
        Assert.Equal(PointsText(0), TextOf(Points));
        Assert.Contains(Level(1), TextOf(Rows + "atk/gift_1/text"));
        Assert.Equal(5, manager.giftPanel.GiftUse);
        Assert.True(Find(Points).transform.localScale.x > 1);
    }

    [Fact]
    public void HoldingATalentButtonRepeatsInBurstsOfTheRebirthCount()
    {
        StartGame();
        PlayerPrefs.SetInt("transmigration", 2);
        PlayerPrefs.SetInt("gift", 500);
        Restart();
        OpenGifts();
        GameObject btn = Find(Rows + "atk/gift_0/btn");
        Host.PointerDown(btn);
        // Nothing repeats during the first 0.6 s of the hold. By 0.7 s one burst of 3 points has
        // gone with rebirth count 2, and 0.16 s later another.
        Host.Wait(0.6f);
        Assert.Equal(500, manager.giftPanel.Gift);
        Host.Wait(0.1f);
        Assert.Equal(497, manager.giftPanel.Gift);
        Host.Wait(0.16f);
        Assert.Equal(494, manager.giftPanel.Gift);
        // Releasing stops the bursts at 494 points, and Restart carries that total into the next
        // part.
        Host.PointerUp(btn);
        Host.Wait(0.5f);
        Assert.Equal(494, manager.giftPanel.Gift);

        // The burst stops at 200, whatever the rebirth count.
        PlayerPrefs.SetInt("transmigration", 500);
        Restart();
        OpenGifts();
        Host.PointerDown(Find(Rows + "aspd/gift_0/btn"));
        Host.Wait(0.7f);
        // One burst of 200 at rebirth count 500: 494 − 200 = 294.
        Assert.Equal(294, manager.giftPanel.Gift);
    }

    [Fact]
    public void TradingGemsGivesTalentPointsShownOnThePanel()
    {
        StartGame();
        manager.Gem = 150;
        Tap("operatePanel/bottomBar/gemPanelBtn");
        // The trade takes 100 gems for 5 talent points.
        Tap("operatePanel/gemPanel/bg/scroll/content/switchGift/switchBtn");
        Assert.Equal(50, manager.Gem);
        OpenGifts();
        Assert.Equal(PointsText(5), TextOf(Points));
    }
}
