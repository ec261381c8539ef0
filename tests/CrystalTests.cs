/*
 * Covers the six crystal counters. Each one grows by its rate on its own cycle, is saved under its
 * own pref key, and can be levelled up by spending its own crystals. Crystal talents raise output.
 * The panel opened from the bottom bar shows amount, output, level and upgrade cost, and unit
 * upgrades that cost crystals draw from the same counters.
 */
using UnityStub;
using Xunit;
using static UnityEngine.PlayerPrefs;

public class CrystalTests : GameTest
{
    const string Rows = "operatePanel/crystalPanel/bg/scroll/content/";

    [Fact]
    public void CrystalsGrowEveryCycleAndAreSaved()
    {
        StartGame();
        // Cycles of 3, 4, 7, 8, 11 and 12 s, one crystal each.
        Host.Wait(12.2f);
        CrystalPanel panel = Restart().crystalPanel;
        Assert.Equal(new long[] { 4, 3, 1, 1, 1, 1 }, new[] { panel.Power, panel.Spirit, panel.Reality, panel.Soul, panel._Time, panel.Space });
        Assert.Equal("4", TextOf(Rows + "power/amountText"));
        Assert.Equal("3", GetString("spirit"));
    }

    [Fact]
    public void TheCrystalButtonOpensThePanelWithCurrentFigures()
    {
        StartGame();
        Host.Wait(3.2f);
        Tap("operatePanel/bottomBar/goodsPanelBtn");
        Assert.True(Active("operatePanel/crystalPanel"));
        Assert.Equal("力量", TextOf(Rows + "power/nameText"));
        Assert.Equal("1", TextOf(Rows + "power/amountText"));
        Assert.Equal("每3秒+1", TextOf(Rows + "power/outputText"));
        Assert.Equal("Lv.0", TextOf(Rows + "power/lvText"));
        Assert.Equal("升级花费：10", TextOf(Rows + "power/upBtn/Text"));
        Assert.Equal("空间", TextOf(Rows + "space/nameText"));
        Assert.Equal("每12秒+1", TextOf(Rows + "space/outputText"));
    }

    [Fact]
    public void UpgradingACrystalRaisesItsLevelAndOutput()
    {
        StartGame();
        // After 30 s there are 10 Power, exactly the Lv.0 cost of 10, and 7 Spirit.
        Host.Wait(30.2f);
        Tap("operatePanel/bottomBar/goodsPanelBtn");
        Tap(Rows + "power/upBtn");
        // The upgrade spends all 10 Power and raises the rate to 2, and the next cost shown is 15.
        Assert.Equal(0, manager.crystalPanel.Power);
        Assert.Equal(1, GetInt("power_lv"));
        Assert.Equal(2, manager.crystalPanel.PowerProduceRate);
        Assert.Equal("Lv.1", TextOf(Rows + "power/lvText"));
        Assert.Equal("每3秒+2", TextOf(Rows + "power/outputText"));
        Assert.Equal("升级花费：15", TextOf(Rows + "power/upBtn/Text"));

        // Spirit has 7 of the 10 it needs: nothing changes and its counter pulses.
        Tap(Rows + "spirit/upBtn");
        Assert.Equal(7, manager.crystalPanel.Spirit);
        Assert.Equal(0, GetInt("spirit_lv"));
        Assert.Equal(1, manager.crystalPanel.SpiritProduceRate);
        Assert.True(Find(Rows + "spirit/amountText").transform.localScale.x > 1);

        // By 33 s the new rate has produced one cycle: 0 + 2 = 2.
        Host.Wait(3);
        Assert.Equal(2, manager.crystalPanel.Power);
    }

    [Fact]
    public void CrystalTalentsRaiseOutput()
    {
        StartGame();
        // Four talent points are loaded and then all spent on gift_3 of the crystal column, which
        // the rate shows feeds Soul.
        Restart(() => SetInt("gift", 4));
        Tap("operatePanel/bottomBar/giftPanelBtn");
        for (int i = 0; i < 4; i++)
        {
            Tap("operatePanel/giftPanel/scroll/content/crystal/gift_3/btn");
        }
        // (1 + level 0 + 4 talents) * (1 + 4 * 5%)
        Assert.Equal(6, manager.crystalPanel.SoulProduceRate);
        Assert.Equal("每8秒+6", TextOf(Rows + "soul/outputText"));
        // The rate of 6 is rebuilt from saved talents on restart.
        Assert.Equal(6, Restart().crystalPanel.SoulProduceRate);
    }

    [Fact]
    public void CrystalsSpentOnAUnitUpgradeLeaveThePanel()
    {
        StartGame();
        // Unit 5, an Ogre, pays 52 gold and 1 spirit a level.
        Restart(() =>
        {
            SetInt("soldier_5", 1);
            SetString("gold", "100");
            SetString("spirit", "5");
        });
        // Row #1 is unit 5, the second owned unit after unit 0.
        Tap("operatePanel/battleSoldier/content/#1");
        Tap("operatePanel/soldierPanel/scroll/content/_atk/upBtn");
        Assert.Equal(1, manager.soldierInfoItemList[1].soldier.atkLv);
        // One Spirit is taken for the level and saved: 5 − 1 = 4, shown on the panel too.
        Assert.Equal(4, manager.crystalPanel.Spirit);
        Assert.Equal("4", GetString("spirit"));
        Assert.Equal("4", TextOf(Rows + "spirit/amountText"));
    }
}
