/*
 * Checks the boss fight through the running scene. Hits lower the boss HP and pay the same amount
 * in gold, and a fallen boss gives way to the next one with a coin rain. The boss HP survives a
 * restart, the rebirth count chooses the HP table, and resistance scales plain hits. Raid bosses
 * appear, expire, and grant one effect when tapped. Each case starts a fresh game and drives time
 * with Host.Wait, while Restart quits and relaunches on the same prefs, optionally edited in
 * between.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;
using static UnityEngine.PlayerPrefs;

public class BossTests : GameTest
{
    /// <summary>
    /// Scene path of a spawned raid boss, which takes the Instantiate clone name; Find returns null
    /// while none is present, and the raid cases poll on that.
    /// </summary>
    const string Raid = "bg/buffBoss(Clone)";

    [Fact]
    public void AttacksLowerTheBossHpAndPayGold()
    {
        StartGame();
        // Unit 0 hits for 10 at about 1.5 s and 3.0 s, so by 3.2 s the boss has taken two hits:
        // 1000 − 20 = 980. The gold and the unit's damage tally each grow by the same 20.
        Host.Wait(3.2f);
        Assert.Equal(980, manager.boss.Hp);
        Assert.Equal(20, manager.Gold);
        Assert.Equal(20, manager.soldierInfoItemList[0].totalDamage);
        Assert.EndsWith("980", TextOf("bg/hpText"));
    }

    [Fact]
    public void TheBossFallsAndTheNextOneComes()
    {
        StartGame();
        // Boss 0's 1000 HP at 10 a hit every 1.5 s lasts 100 hits, which is 150 s; the extra 0.2 s
        // lets the last hit land.
        Host.Wait(150.2f);
        Assert.Equal("1", manager.boss.bossID);
        Assert.Equal("1", GetString("boss"));
        Assert.Equal(1600, manager.boss.Hp);
        Assert.EndsWith("1,600", TextOf("bg/hpText"));
        Assert.Equal("哥布林", TextOf("bg/nameText"));
        Assert.Equal(0.65f, manager.boss.Resistance_DamageRate(Race.Human), 3);
        Assert.True(Active("bg/rain"));
        Assert.Equal("coin", Get<Image>("bg/rain/icon_0").sprite.name);
        // The coin rain shown on a fall is gone 2.1 s later.
        Host.Wait(2.1f);
        Assert.False(Active("bg/rain"));
    }

    [Fact]
    public void TheBossHpIsSavedOnQuitAndComesBack()
    {
        StartGame();
        Host.Wait(3.2f);
        Restart();
        Assert.Equal(980, manager.boss.Hp);
        Assert.EndsWith("980", TextOf("bg/hpText"));
    }

    [Fact]
    public void TheRebirthCountPicksTheBossTable()
    {
        // Boss 5's hp in boss_0 … boss_4; from the fourth rebirth on boss_4 stays.
        long[] hp = { 10486, 209715, 4194304, 83886080, 1677721600, 1677721600 };
        StartGame();
        // Each pass relaunches with rebirth count `times` on boss 5 and deletes its saved HP, so
        // the boss starts full from the chosen table; counts 4 and 5 expect the same value.
        for (int times = 0; times < hp.Length; times++)
        {
            Restart(() =>
            {
                SetInt("transmigration", times);
                SetString("boss", "5");
                DeleteKey("boss_5");
            });
            Assert.Equal(hp[times], manager.boss.Hp);
        }
    }

    [Fact]
    public void APlainAttackIsCutByTheBossResistanceToTheUnitsRace()
    {
        StartGame();
        // Boss 1 resists Human (unit 0) by 0.35 and Ogre by 0.5.
        Restart(() => SetString("boss", "1"));
        Assert.Equal(0.5f, manager.boss.Resistance_DamageRate(Race.Ogre), 3);
        // One hit of 10 scaled by the Human rate of 0.65 is 6.5 and lands as 6: 1600 − 6 = 1594,
        // with 6 gold.
        Host.Wait(1.6f);
        Assert.Equal(1594, manager.boss.Hp);
        Assert.Equal(6, manager.Gold);
        Assert.Equal(6, manager.soldierInfoItemList[0].totalDamage);
        // A skill's damage comes with the resistance applied and is taken whole.
        manager.boss.Damaged(100, manager.soldierInfoItemList[0], true);
        // The last argument marks the damage as a skill's, so all 100 is taken: 1594 − 100 = 1494,
        // and gold rises to 106.
        Assert.Equal(1494, manager.boss.Hp);
        Assert.Equal(106, manager.Gold);
    }

    [Fact]
    public void TheLastBossOfATableComesAgainWhenItFalls()
    {
        StartGame();
        Restart(() =>
        {
            // Boss 29 saved with 5 HP falls to the first hit at about 1.5 s.
            SetString("boss", "29");
            SetString("boss_29", "5");
        });
        Host.Wait(1.6f);
        // The last boss of the table stays current, both in memory and in prefs, and comes back at
        // full HP.
        Assert.Equal("29", manager.boss.bossID);
        Assert.Equal("29", GetString("boss"));
        Assert.Equal(830767497, manager.boss.Hp);
        Assert.True(Active("bg/rain"));
    }

    [Fact]
    public void ARaidBossComesWithinFiveMinutesAndLeavesWhenLeftAlone()
    {
        StartGame();
        int seconds = 0;
        // Polls once a second for up to 300 s; seconds ends as the number of waits before the raid
        // appeared, or 300 if none did.
        while (Find(Raid) == null && seconds < 300)
        {
            Host.Wait(1);
            seconds++;
        }
        Assert.InRange(seconds, 60, 299);
        Host.Wait(10);
        Assert.Null(Find(Raid));
    }

    [Fact]
    public void TheSummonSkillBringsARaidBoss()
    {
        StartGame();
        // Unit 29 owns Summon (skill 59, from Lv.50): every 35 s, a raid boss half the time.
        Restart(() =>
        {
            // Owning unit 29 at attack level 50 unlocks Summon. With Host.Seed(1) fixed for every
            // case, its roll at 35 s brings a raid before the earliest timed one.
            SetInt("soldier_29", 1);
            SetInt("soldier_29_atkLv", 50);
        });
        // The timed raids come after 60 s at the earliest.
        Host.Wait(35.1f);
        Assert.NotNull(Find(Raid));
    }

    [Fact]
    public void TappingARaidBossGivesItsEffectOnce()
    {
        StartGame();
        Host.Wait(1.6f);
        // Loads the raid prefab once and records the boss HP and six counters, indexed to match
        // the raid types checked below.
        Object prefab = Resources.Load("Prefab/buffBoss", typeof(GameObject));
        long hp = manager.boss.Hp;
        long[] before = { manager.Gold, manager.Gem, manager.crystalPanel.Power, manager.crystalPanel.Space, manager.giftPanel.Gift, manager.gemPanel.Mxb };
        string[] names = { "金币突袭", "宝石突袭", "水晶突袭", "连击突袭", "天赋突袭", "代币突袭" };
        for (int type = 0; type < 6; type++)
        {
            // Parents each raid to the boss so it sits at the Raid path; SetInfo picks the type,
            // whose number is also the sprite name.
            GameObject raid = (GameObject)Object.Instantiate(prefab, manager.boss.transform);
            raid.GetComponent<BuffBoss>().SetInfo((BuffBoss.Type)type, false);
            Assert.Equal(type.ToString(), raid.GetComponent<Image>().sprite.name);
            Assert.Equal(names[type], raid.transform.Find("Text").GetComponent<Text>().text);
            // Only the first tap is accepted, and after one frame the raid is gone, so each type
            // grants its effect once.
            Assert.True(Host.Tap(raid));
            Assert.False(Host.Tap(raid));
            Host.Frame();
            Assert.Null(Find(Raid));
        }
        // Gold: ten seconds of the team's damage (66), plus the hit raid's one hit (10).
        Assert.Equal(before[0] + 66 + 10, manager.Gold);
        // The one raid that strikes the boss takes 10 HP, matching the extra 10 gold.
        Assert.Equal(hp - 10, manager.boss.Hp);
        Assert.Equal(before[1] + 5, manager.Gem);
        Assert.Equal(before[2] + 1, manager.crystalPanel.Power);
        Assert.Equal(before[3] + 1, manager.crystalPanel.Space);
        Assert.Equal(before[4] + 1, manager.giftPanel.Gift);
        Assert.Equal(before[5] + 1, manager.gemPanel.Mxb);
    }
}
