/*
 * Checks the units on the battle list and their panel. It covers attack timing and crits, timed
 * and per-attack skills with their effects and how those are undone, and upgrade prices and
 * crystal costs that grow by race and level. It also covers the level cap, the attack-speed floor,
 * and buying a random extra skill with gems. Most cases begin through Saved, which starts a fresh
 * save and relaunches it with chosen prefs, and they read expected figures back from the panel
 * texts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;
using static UnityEngine.PlayerPrefs;

public class UnitTests : GameTest
{
    const string Row = "operatePanel/battleSoldier/content/#";
    const string Panel = "operatePanel/soldierPanel/";
    const string Atk = Panel + "scroll/content/_atk/";
    const string Aspd = Panel + "scroll/content/_aspd/";
    const string Extra = Panel + "scroll/content/_skill_2/";

    // Starts a new save, then starts again on it with these keys set.
    Manager Saved(params object[] keyValues)
    {
        StartGame();
        return Restart(() =>
        {
            // Takes the arguments as key and value pairs. An int value is stored with SetInt, a
            // float with SetFloat, and anything else is cast to string for SetString, so the
            // arguments must come in pairs.
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                string key = (string)keyValues[i];
                if (keyValues[i + 1] is int n)
                    SetInt(key, n);
                else if (keyValues[i + 1] is float f)
                    SetFloat(key, f);
                else
                    SetString(key, (string)keyValues[i + 1]);
            }
        });
    }

    static long Shown(string path)
    {
        // Keeps only the digits of a panel text, so "1,238" reads as 1238, and any label, sign or
        // decimal point is dropped.
        return long.Parse(new string(TextOf(path).Where(char.IsDigit).ToArray()));
    }

    SoldierInfoItem Unit(int row)
    {
        return manager.soldierInfoItemList[row];
    }

    static bool Pulses(string path)
    {
        return Find(path).transform.localScale.x > 1;
    }

    static bool On(string path)
    {
        // A button counts as off when it is not interactable.
        return Get<Button>(path).interactable;
    }

    [Fact]
    public void UnitsAttackTheBossEveryTotalAspdSeconds()
    {
        StartGame();
        SoldierInfoItem unit = Unit(0);
        // The first hit lands between 1.4 s and 1.6 s and the next 1.5 s later, each for 10 HP and
        // 10 gold.
        Host.Wait(1.4f);
        Assert.Equal(1000, manager.boss.Hp);
        Host.Wait(0.2f);
        Assert.Equal(990, manager.boss.Hp);
        Host.Wait(1.5f);
        Assert.Equal(980, manager.boss.Hp);
        Assert.Equal(20, unit.totalDamage);
        Assert.Equal("20", manager.goldText.text);
    }

    [Fact]
    public void ACritDoublesTheHit()
    {
        // A crit chance of 100 makes the first hit a crit: 2 × 10 = 20.
        Saved("soldier_0_critProb", 100f);
        Host.Wait(1.6f);
        Assert.Equal(20, Unit(0).totalDamage);
    }

    [Fact]
    public void EvilScytheStopsAUnitUntilItIsEnabledAgain()
    {
        // These prefs are written before StartGame, so unit 30 at level 10 is owned from the first
        // start.
        SetInt("soldier_30", 1);
        SetInt("soldier_30_atkLv", 10);
        StartGame();
        // By 90.1 s one unit has been disabled, and its damage total then stays flat for 9.5 s.
        Host.Wait(90.1f);
        SoldierInfoItem unit = manager.soldierInfoItemList.Find(u => !u.enabled);
        long damage = unit.totalDamage;
        Host.Wait(9.5f);
        Assert.Equal(damage, unit.totalDamage);
        Host.Wait(4);
        Assert.True(unit.enabled);
        Assert.True(unit.totalDamage > damage);
        // The next cycle starts as the boost ends, at 110 s.
        Host.Wait(96.6f);
        // The elapsed time is now 200.2 s, 90 s after the 110 s restart of the cycle, the same
        // delay as before the first stop.
        Assert.Contains(manager.soldierInfoItemList, u => !u.enabled);
    }

    [Fact]
    public void PulseDrillGivesOgresCritForTwentySecondsEveryEighty()
    {
        // Unit 17 owns PulseDrill (34, from Lv.10); unit 4 is an Ogre.
        Saved("soldier_4", 1, "soldier_17", 1, "soldier_17_atkLv", 10);
        // The list is sorted by ID, so row 1 is unit 4.
        SoldierInfoItem ogre = Unit(1);
        // Crit 20 is added by 80.1 s, removed 20 s later, and added again 80 s after the first
        // time.
        Host.Wait(80.1f);
        Assert.Equal(20, ogre.SkillTempCritProb);
        Host.Wait(20);
        Assert.Equal(0, ogre.SkillTempCritProb);
        Host.Wait(60);
        Assert.Equal(20, ogre.SkillTempCritProb);
    }

    [Fact]
    public void LosingWishTakesBackWhatItGaveEachUnit()
    {
        // Unit 2 holds Wish (57) as its extra skill: unit 0 gets 0.1, unit 1 only its 0.05 above the floor.
        Saved("soldier_1", 1, "soldier_1_aspd", 1.25f, "soldier_2", 1, "soldier_2_atkLv", 50, "soldier_2_openSkill", 57, "gem", "100");
        Assert.Equal(0.1f, Unit(0).SkillTempAspd);
        Assert.Equal(0.2f, Unit(1).TotalAspd);
        // Rolling a new extra skill for unit 2 with its 100 gems replaces Wish, which must take
        // back both gifts.
        Tap(Row + 2);
        Tap(Extra + "openSkillBtn");
        Tap(Panel + "openSkillPanel/confirmBtn");
        Assert.DoesNotContain(57, Unit(2).skillIDList);
        Assert.Equal(new[] { 0f, 0f }, new[] { Unit(0).SkillTempAspd, Unit(1).SkillTempAspd });
    }

    [Fact]
    public void LimAspdTakesBackOnlyItsOwnSpeed()
    {
        // Unit 32 owns LovesPraise (65): every 60 s, faster for 10 s. Its extra skill LimAspd (15)
        // takes it to the floor for 5 s, here while LovesPraise ends.
        Saved("soldier_32", 1, "soldier_32_atkLv", 50, "soldier_32_openSkill", 15);
        SoldierInfoItem unit = Unit(1);
        // Waits into the window where both skills have acted, then scans up to 2000 frames for a
        // moment with no temporary speed left.
        Host.Wait(80);
        // Between its 5 s spells, nothing is left of either.
        bool cleared = false;
        for (int i = 0; i < 2000 && !cleared; i++, Host.Frame())
            cleared = Mathf.Abs(unit.SkillTempAspd) < 0.001f;
        Assert.True(cleared);
    }

    [Fact]
    public void SkillsActOnTheUnitsThatOwnAndUnlockThem()
    {
        // Unit 6 owns ThornWhip (12, timed), unit 29 SpaceWarps (58, per attack); both unlock at Lv.10.
        Saved("soldier_6", 1, "soldier_6_aspdLv", 9, "soldier_6_openSkill", 18,
            "soldier_29", 1, "soldier_29_atkLv", 9, "soldier_29_openSkill", 66,
            "gold", "100000000", "spirit", "100", "space", "100000");
        SoldierInfoItem whip = Unit(1), warps = Unit(2);
        // Both units sit at Lv.9, one short of the unlock, so no skill has acted yet.
        Host.Wait(2.1f);
        Assert.Equal(0, whip.SkillAtk);
        Tap(Row + 1);
        // One speed level brings unit 6 to Lv.10, and its extra skill 18 shows as -0.005 on the
        // row.
        Tap(Aspd + "upBtn");
        Assert.Equal(0.005f, whip.SkillAspd);
        Assert.Equal(manager.skillDes[18].skillName + " -0.005", TextOf(Row + "1/skillText"));
        Tap(Row + 2);
        // One attack level brings unit 29 to Lv.10. The row first shows extra skill 66 at 20,800,
        // and a second later the per-attack skill 58.
        Tap(Atk + "upBtn");
        Assert.Equal(20800, warps.SkillAtk);
        Assert.Equal(manager.skillDes[66].skillName + " 20,800", TextOf(Row + "2/skillText"));
        Host.Wait(1);
        Assert.StartsWith(manager.skillDes[58].skillName + " ", TextOf(Row + "2/skillText"));
        Host.Wait(1.1f);
        // ThornWhip's timed effect shows 100 once its interval has passed.
        Assert.Equal(100, whip.SkillAtk);
        Assert.Equal(manager.skillDes[12].skillName + " 100", TextOf(Row + "1/skillText"));
    }

    [Fact]
    public void TappingARowShowsTheUnitAndTappingThePanelRowClosesIt()
    {
        Saved("soldier_5", 1, "gold", "100", "spirit", "1");
        Tap(Row + 1);
        // Row 1 is unit 5: Lv.0, attack ending in 44, and an attack price of 52 gold. Its speed
        // upgrade costs 1 crystal, drawn with crystalSprite[1].
        Assert.Equal(manager.soldierName[5], TextOf(Panel + "soldierInfoItem/name"));
        Assert.Equal("Lv.0", TextOf(Panel + "soldierInfoItem/lv"));
        Assert.EndsWith("44", TextOf(Panel + "soldierInfoItem/atk"));
        Assert.Equal("52", TextOf(Atk + "priceText"));
        Assert.Equal("1", TextOf(Aspd + "crystalText"));
        Assert.Same(manager.crystalPanel.crystalSprite[1], Get<Image>(Atk + "crystalText/crystalImage").sprite);
        Assert.Equal(manager.baseLanguage[50].Replace("[value]", "50"), TextOf(Panel + "scroll/content/_skill_1/openLvText"));
        Assert.Equal(manager.baseLanguage[63], TextOf(Extra + "openSkillBtn"));
        // The level bar counts toward 40, the level at which star_0 lights in the next case.
        Assert.Equal("0/40", TextOf(Panel + "soldierInfoItem/slider/Text"));
        Tap(Panel + "soldierInfoItem");
        Assert.False(Active("operatePanel/soldierPanel"));
    }

    [Fact]
    public void UpgradesArePaidAndSavedPerUnit()
    {
        // Unit 12 is Comb_0: it pays the price in Space and the crystal in Power.
        Saved("soldier_12", 1, "soldier_12_atkLv", 39, "space", "20000", "power", "2000");
        SoldierInfoItem unit = Unit(1);
        Tap(Row + 1);
        // Reads price, crystal and the attack the upgrade should give from the panel before
        // tapping, so the expected values come from the same texts.
        long price = Shown(Atk + "priceText"), crystal = Shown(Atk + "crystalText");
        long atk = Shown(Panel + "soldierInfoItem/atk") + Shown(Atk + "gainText") + Shown(Atk + "upStarAtkText");
        Tap(Atk + "upBtn");
        Assert.Equal(atk, unit.PanelAtk);
        Assert.Equal("Lv.40", TextOf(Row + "1/lvText"));
        long price2 = Shown(Aspd + "priceText"), crystal2 = Shown(Aspd + "crystalText");
        Tap(Aspd + "upBtn");
        Assert.Equal("Lv.41", TextOf(Row + "1/lvText"));
        // Both upgrades were paid in Space and Power and none in gold, and the second price is
        // higher.
        Assert.Equal(20000 - price - price2, manager.crystalPanel.Space);
        Assert.Equal(2000 - crystal - crystal2, manager.crystalPanel.Power);
        Assert.Equal(0, manager.Gold);
        Assert.True(price2 > price);
        Assert.True(Active(Panel + "soldierInfoItem/star_0/Image"));
        float aspd = unit.Aspd;
        // Level, attack and speed are read back from prefs after a restart.
        Restart();
        unit = Unit(1);
        Assert.Equal(41, unit.soldier.lv);
        Assert.Equal(atk, unit.PanelAtk);
        Assert.Equal(aspd, unit.Aspd);
    }

    [Fact]
    public void ShortOfGoldOrCrystalNothingIsSpentAndTheShortCounterPulses()
    {
        // Unit 0 at Lv.30 costs 70 gold; unit 5 costs 52 gold and 1 spirit; unit 12 (Comb_0) 1407 space.
        Saved("soldier_0_atkLv", 30, "soldier_5", 1, "soldier_12", 1, "gold", "60", "power", "100");
        // Unit 0 needs 70 gold and has 60, so the gold counter pulses.
        Tap(Row + 0);
        Tap(Atk + "upBtn");
        Assert.True(Pulses("topBar/gold/Text"));
        Tap(Row + 1);
        // Unit 5 has no Spirit, so its crystal cost pulses.
        Tap(Aspd + "upBtn");
        Assert.True(Pulses(Aspd + "crystalText"));
        Tap(Row + 2);
        // Unit 12 prices in Space and has none, so the price text pulses.
        Tap(Atk + "upBtn");
        Assert.True(Pulses(Atk + "priceText"));
        Assert.Equal(60, manager.Gold);
        Assert.Equal(100, manager.crystalPanel.Power);
        Assert.Equal(new[] { 30, 0, 0 }, manager.soldierInfoItemList.ConvertAll(u => u.soldier.lv));
    }

    [Fact]
    public void TheLevelCapAndTheSpeedFloorTurnTheButtonsOff()
    {
        // Unit 2 at Lv.50 owns LimAspd (15), which sets its temporary speed past the floor.
        Saved("soldier_0_atkLv", 199, "soldier_1", 1, "soldier_1_aspd", 1.295f, "gold", "1000000000",
            "soldier_2", 1, "soldier_2_atkLv", 50, "soldier_2_aspd", 1f, "soldier_2_openSkill", 15);
        Tap(Row + 0);
        Assert.True(On(Atk + "upBtn") && On(Aspd + "upBtn"));
        // Going from Lv.199 to Lv.200 turns both buttons off, so 200 is the cap.
        Tap(Atk + "upBtn");
        Assert.False(On(Atk + "upBtn") || On(Aspd + "upBtn"));
        Tap(Row + 1);
        Assert.True(On(Aspd + "upBtn"));
        // One speed upgrade reaches the 0.2 s floor, which turns the speed button off while attack
        // stays on.
        Tap(Aspd + "upBtn");
        Assert.False(On(Aspd + "upBtn"));
        Assert.True(On(Atk + "upBtn"));
        Assert.EndsWith("0.2", TextOf(Panel + "soldierInfoItem/aspd"));
        SoldierInfoItem unit = Unit(1), limAspd = Unit(2);
        Assert.Equal(0.2f, unit.TotalAspd);
        long damage = unit.totalDamage;
        int hits = 0;
        bool limited = false;
        // Over 500 frames, counts the frames in which unit 1's damage grew. It also checks that
        // LimAspd never takes unit 2 under 0.2, even while its temporary speed is positive.
        for (int i = 0; i < 500; i++, Host.Frame())
        {
            hits += unit.totalDamage > damage ? 1 : 0;
            damage = unit.totalDamage;
            Assert.True(limAspd.TotalAspd >= 0.2f);
            limited |= limAspd.SkillTempAspd > 0;
        }
        Assert.InRange(hits, 48, 51);
        Assert.True(limited);
    }

    [Fact]
    public void PricesGrowByRace()
    {
        // Price: 1.092 a level (base races), 1.097 (Ancient, Holy), 1.04 (Comb); crystal: 1.04, or 1.092 for Comb.
        Saved("soldier_0_atkLv", 10, "soldier_12", 1, "soldier_12_atkLv", 10, "soldier_24", 1, "soldier_24_atkLv", 10);
        Tap(Row + 0);
        // Unit 0 at Lv.10 costs 12 gold and no crystal. Against the 70 gold it costs at Lv.30 in
        // the case above, 12 × 1.092^20 ≈ 69.8 fits the 1.092 rate.
        Assert.Equal("12", TextOf(Atk + "priceText"));
        Assert.False(Active(Atk + "crystalText"));
        Tap(Row + 1);
        Assert.Equal("2,082", TextOf(Atk + "priceText"));
        Assert.Equal("36", TextOf(Atk + "crystalText"));
        // The Comb unit's price carries a crystal icon.
        Assert.True(Active(Atk + "priceText/_crystal"));
        Tap(Row + 2);
        Assert.Equal("999,806", TextOf(Atk + "priceText"));
        Assert.Equal("1,238", TextOf(Atk + "crystalText"));
        // Unit 24's crystal is drawn with crystalSprite[4].
        Assert.Same(manager.crystalPanel.crystalSprite[4], Get<Image>(Atk + "crystalText/crystalImage").sprite);
    }

    [Fact]
    public void HundredGemsBuyAnExtraSkillThatIsNotTheUnitsOwn()
    {
        // Unit 3 owns skills 6 and 7.
        Saved("soldier_3", 1, "gem", "10000");
        SoldierInfoItem unit = Unit(1);
        Tap(Row + 1);
        int id = -1;
        // Rerolls 100 times at 100 gems each, spending all 10000. Each roll must avoid 6 and 7,
        // since id / 2 is never 3, and must replace the previous extra skill, keeping the list at
        // three.
        for (int i = 0; i < 100; i++)
        {
            Tap(Extra + "openSkillBtn");
            Tap(Panel + "openSkillPanel/confirmBtn");
            id = GetInt("soldier_3_openSkill");
            Assert.NotEqual(3, id / 2);
            Assert.Equal(new List<int> { 6, 7, id }, unit.skillIDList);
        }
        Assert.Equal(0, manager.Gem);
        Assert.Equal(manager.skillDes[id].skillName, TextOf(Extra + "nameText"));
        // The panel closes by itself 0.35 s after a purchase.
        Host.Wait(0.35f);
        Assert.False(Active(Panel + "openSkillPanel"));
        Tap(Extra + "openSkillBtn");
        Tap(Panel + "openSkillPanel/confirmBtn");
        // With no gems the confirm is refused, the gem counter pulses, and the saved skill stays.
        Assert.True(Pulses("topBar/gem/Text"));
        Assert.Equal(id, GetInt("soldier_3_openSkill"));
        // Cancel also closes the panel, again after a delay.
        Tap(Panel + "openSkillPanel/cancelBtn");
        Assert.True(Active(Panel + "openSkillPanel"));
        Host.Wait(0.35f);
        Assert.False(Active(Panel + "openSkillPanel"));
    }

    [Fact]
    public void ASavedExtraSkillOfMinusOneStartsANewSave()
    {
        Manager old = Saved("soldier_0_openSkill", -1, "gem", "500");
        // A saved extra skill of -1 makes the game start over: a new Manager instance, the key
        // deleted and the 500 gems gone.
        Host.Frame();
        Assert.NotSame(old, Manager.instace);
        Assert.False(HasKey("soldier_0_openSkill"));
        Assert.Equal(0, Manager.instace.Gem);
    }
}
