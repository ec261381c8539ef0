/*
 * Drives the unit shop through taps on its rows and its buy button. Rows named by unit ID show
 * details, gold units join the battle list sorted by ID, and gem units also need their condition
 * unit owned. A short balance spends nothing and makes the lacking counter pulse. Red points mark
 * affordable rows once the periodic check has run, which the cases allow for by waiting 1.1 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class BuyTests : GameTest
{
    const string Rows = "operatePanel/buyPanel/bg/scroll/content/";
    const string Info = "operatePanel/buyPanel/bg/info/";
    const string BarRedPoint = "operatePanel/bottomBar/buyPanelBtn/redPoint";

    void OpenShop()
    {
        Tap("operatePanel/bottomBar/buyPanelBtn");
    }

    /// <summary>
    /// Selects the row first, because the buy button acts on the unit last tapped.
    /// </summary>
    void Buy(int id)
    {
        Tap(Rows + "#" + id);
        Tap(Info + "buyBtn");
    }

    static bool RedPoint(int id)
    {
        return Find(Rows + "#" + id + "/redPoint").activeSelf;
    }

    static bool Pulses(Component c)
    {
        // A counter that is short of funds is scaled above 1 for a moment, which is how a pulse is
        // read.
        return c.transform.localScale.x > 1;
    }

    int[] BattleIds()
    {
        Transform content = Find("operatePanel/battleSoldier/content").transform;
        // Reads the battle list in child order, so the result also checks the sorting by ID.
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<SoldierInfoItem>().soldier.id).ToArray();
    }

    [Fact]
    public void TappingAUnitShowsItsDetailsAndMarksItAlone()
    {
        StartGame();
        OpenShop();
        Assert.Equal(40, Find(Rows.TrimEnd('/')).transform.childCount);
        Assert.Equal(manager.soldierName[39], TextOf(Rows + "#39/nameText"));
        Assert.Equal("39", Get<Image>(Rows + "#39/soldierImage").sprite.name);

        Tap(Rows + "#25");
        Assert.Equal(manager.soldierName[25], TextOf(Info + "nameText"));
        Assert.Equal(manager.RaceShowSwitch(Race.Ancient), TextOf(Info + "raceText"));
        // Unit 25 costs 100 and needs unit 24 owned, which is named in the condition line.
        Assert.Equal(manager.baseLanguage[35].Replace("[value]", "100"), TextOf(Info + "priceText"));
        Assert.Equal(manager.baseLanguage[20].Replace("[name]", manager.soldierName[24]), TextOf(Info + "conditionText"));
        Tap(Rows + "#1");
        Assert.Equal(manager.baseLanguage[27].Replace("[value]", "100"), TextOf(Info + "priceText"));
        Assert.Equal("", TextOf(Info + "conditionText"));
        // Only the last tapped row keeps the selected background.
        int[] marked = Enumerable.Range(0, 40).Where(i => Get<Image>(Rows + "#" + i + "/bg").sprite.name == "selected").ToArray();
        Assert.Equal(new[] { 1 }, marked);
    }

    [Fact]
    public void BuyingAGoldUnitPlacesItOnTheBattleListInIdOrder()
    {
        StartGame();
        manager.Gold = 1000;
        OpenShop();
        // Units 3 and 1 together take all 1000 gold, and the list still comes out as 0, 1, 3.
        Buy(3);
        Buy(1);
        Assert.Equal(0, manager.Gold);
        Assert.Equal(new[] { 0, 1, 3 }, BattleIds());
        // A new unit's star slots start at -1 in prefs.
        Assert.Equal("-1", PlayerPrefs.GetString("soldier_1_starAtk_0"));
        Host.Wait(2);
        Assert.True(manager.soldierInfoItemList.Find(s => s.soldier.id == 1).totalDamage > 0);

        Restart();
        Assert.Equal(new[] { 0, 1, 3 }, BattleIds());
    }

    [Fact]
    public void BuyingAGoldUnitShortOfGoldOrTwiceSpendsNothing()
    {
        StartGame();
        manager.Gold = 99;
        OpenShop();
        Buy(1);
        Assert.Equal(99, manager.Gold);
        Assert.True(Pulses(manager.goldText));
        manager.Gold = 250;
        // Two taps with 250 gold spend 100 only once; the second tap finds unit 1 already owned,
        // and the button then reads baseLanguage[19].
        Tap(Info + "buyBtn");
        Tap(Info + "buyBtn");
        Assert.Equal(150, manager.Gold);
        Assert.Equal(new[] { 0, 1 }, BattleIds());
        Assert.Equal(manager.baseLanguage[19], TextOf(Info + "buyBtn/Text"));
    }

    [Fact]
    public void BuyingAGemUnitNeedsItsGemsAndItsConditionUnit()
    {
        StartGame();
        manager.Gold = 9414317882700;
        manager.Gem = 150;
        OpenShop();
        // Unit 25 is refused while unit 24 is missing, so no gems go and the condition line
        // pulses.
        Buy(25);
        Assert.Equal(150, manager.Gem);
        Assert.True(Pulses(Get<Text>(Info + "conditionText")));
        Buy(24);
        Buy(25);
        Assert.Equal(50, manager.Gem);
        // Unit 26 needs more than the 50 gems left, so the gem counter pulses instead.
        Buy(26);
        Assert.Equal(50, manager.Gem);
        Assert.True(Pulses(manager.gemText));
        Assert.Equal(new[] { 0, 24, 25 }, BattleIds());
    }

    [Fact]
    public void RedPointsMarkWhatCanBeBoughtAndStopWhenAllAreOwned()
    {
        StartGame();
        manager.Gold = 100;
        manager.Gem = 1000;
        // With 100 gold and 1000 gems, unit 1 is affordable and unit 2 is not, while unit 25 lacks
        // unit 24; only row 1 and the bar show a red point.
        Host.Wait(1.1f);
        Assert.True(RedPoint(1));
        Assert.False(RedPoint(2));
        Assert.False(RedPoint(25));
        Assert.True(Active(BarRedPoint));

        OpenShop();
        Buy(1);
        Host.Wait(1.1f);
        Assert.False(RedPoint(1));
        Assert.False(Active(BarRedPoint));

        manager.Gold = 100000000000000;
        manager.Gem = 100000;
        // Buys units 2 to 39 in ID order; the large balances cover them all, and the list reaches
        // 40.
        for (int i = 2; i < 40; i++)
        {
            Buy(i);
        }
        Assert.Equal(40, manager.soldierInfoItemList.Count);
        Host.Wait(1.1f);
        // Once every unit is owned the check no longer runs, so nothing turns this off.
        Find(BarRedPoint).SetActive(true);
        Host.Wait(1.1f);
        Assert.True(Active(BarRedPoint));
    }
}
