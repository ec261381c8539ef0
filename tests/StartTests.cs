/*
 * Checks start-up and the app lifecycle. A new save begins with unit 0, zero balances and the
 * guide, while an existing save restores gold, gems, boss HP, owned units and levels. It also
 * covers the background tint chosen by rebirth count, bottom-bar panel switching and the back key.
 * The remaining cases cover saving on pause and every minute, the gem ad cooldown across a pause,
 * the stored language, and the music rotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class StartTests : GameTest
{
    const string Bar = "operatePanel/bottomBar/";

    [Fact]
    public void NewSaveStartsWithUnitZero()
    {
        StartGame();
        Assert.Single(manager.soldierInfoItemList);
        Assert.Equal(0, manager.soldierInfoItemList[0].soldier.id);
        Assert.Equal("0", manager.goldText.text);
        Assert.Equal("0", manager.gemText.text);
        // Boss 0's 1000 HP is shown with a group separator.
        Assert.Equal("生命值：1,000", TextOf("bg/hpText"));
        Assert.Equal(-1, PlayerPrefs.GetFloat("soldier_0_starAspd_0"));
        Assert.True(Active("guidePanel"));
    }

    [Fact]
    public void AnExistingSaveStartsAsItWasLeft()
    {
        StartGame();
        Host.Wait(10);
        manager.Gem = 7;
        PlayerPrefs.SetInt("soldier_3", 1);
        PlayerPrefs.SetInt("soldier_0_atkLv", 4);
        // Marking the guide as done keeps the guide panel from being created on the next start.
        PlayerPrefs.SetInt("guide", 1);
        long gold = manager.Gold, hp = manager.boss.Hp;
        Assert.True(gold > 0);
        Restart();
        Assert.Equal(gold, manager.Gold);
        Assert.Equal("7", manager.gemText.text);
        Assert.Equal(hp, manager.boss.Hp);
        Assert.Equal(new[] { 0, 3 }, manager.soldierInfoItemList.Select(s => s.soldier.id));
        Assert.Equal(4, manager.soldierInfoItemList[0].soldier.atkLv);
        Assert.Null(Find("guidePanel"));
    }

    [Fact]
    public void BackgroundTintFollowsTheRebirthCount()
    {
        StartGame();
        foreach (int times in new[] { 2, 4, 5 })
        {
            PlayerPrefs.SetInt("transmigration", times);
            Restart();
            // Count 2 gives the green tint, and counts 4 and 5 both give the same purple one.
            Color tint = times == 2 ? new Color(0.51f, 0.92f, 0.47f) : new Color(0.62f, 0.23f, 0.64f);
            Assert.Equal(tint, Get<Image>("bg").color);
        }
    }

    [Fact]
    public void TheBottomBarSwitchesPanels()
    {
        StartGame();
        Tap(Bar + "buyPanelBtn");
        // A second tap on the open panel's button leaves it open rather than closing it.
        Tap(Bar + "buyPanelBtn");
        Assert.Equal("功能按钮2", Get<Image>(Bar + "buyPanelBtn").sprite.name);
        Assert.True(Active("operatePanel/buyPanel"));
        Tap(Bar + "gemPanelBtn");
        Assert.Equal("功能按钮1", Get<Image>(Bar + "buyPanelBtn").sprite.name);
        Assert.False(Active("operatePanel/buyPanel"));
        Assert.True(Active("operatePanel/gemPanel"));
        // The battle list stays visible while the gem panel is open.
        Assert.True(Active("operatePanel/battleSoldier"));
        Tap(Bar + "battlePanelBtn");
        Assert.False(Active("operatePanel/gemPanel"));
        Assert.Equal("功能按钮2", Get<Image>(Bar + "battlePanelBtn").sprite.name);
    }

    [Fact]
    public void BackKeyOpensTheExitPanelAndSwitchButtonTheSwitchPanel()
    {
        StartGame();
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(Active("exitPanel"));
        Tap("topBar/switchBtn");
        Assert.True(Active("topBar/switchPanel"));
    }

    [Fact]
    public void PausingSavesGoldBossHpAndTheOfflineTime()
    {
        StartGame();
        Host.Wait(10);
        // The offline time is set an hour back first, so the range check shows the pause overwrote
        // it with the current time.
        PlayerPrefs.SetString("outlineTime", DateTime.Now.AddHours(-1).ToString());
        Host.Pause(true);
        Assert.Equal(manager.Gold.ToString(), PlayerPrefs.GetString("gold"));
        Assert.Equal(manager.boss.Hp.ToString(), PlayerPrefs.GetString("boss_0"));
        Assert.InRange(DateTime.Parse(PlayerPrefs.GetString("outlineTime")), DateTime.Now.AddSeconds(-2), DateTime.Now);
    }

    [Fact]
    public void TheAutosaveRunsEveryMinuteAfterTheFirst()
    {
        StartGame();
        // Nothing is saved before the first minute: gold still reads 0 at 59.9 s, and the first
        // save has landed by 60.1 s.
        Host.Wait(59.9f);
        Assert.Equal("0", PlayerPrefs.GetString("gold"));
        Host.Wait(0.2f);
        long first = long.Parse(PlayerPrefs.GetString("gold"));
        Assert.True(first > 0);
        // The next save comes a further 60 s later, not before.
        Host.Wait(59.8f);
        Assert.Equal(first.ToString(), PlayerPrefs.GetString("gold"));
        Host.Wait(0.2f);
        Assert.True(long.Parse(PlayerPrefs.GetString("gold")) > first);
    }

    [Fact]
    public void ResumingRestartsTheGemAdTimer()
    {
        StartGame();
        Tap(Bar + "gemPanelBtn");
        Tap("operatePanel/gemPanel/bg/scroll/content/gemAds/watchBtn");
        // The ad plays for Host.AdSeconds, then 5.5 s pass before the pause saves the remaining
        // cooldown as 1194 s.
        Host.Wait(Host.AdSeconds + 5.5f);
        Host.Pause(true);
        Assert.Equal(1194, PlayerPrefs.GetInt("adsRemainingTime"));
        // Resuming with the offline time 100 s back takes those seconds off: 1194 − 100 − 0.5
        // leaves about 1093 s, which is 18 min 13 s, so the text starts with 18：1.
        PlayerPrefs.SetString("outlineTime", DateTime.Now.AddSeconds(-100).ToString());
        Host.Pause(false);
        Host.Wait(0.5f);
        Assert.InRange(manager.gemPanel.remainingTime, 1092, 1093);
        Assert.StartsWith("剩余时间：18：1", TextOf("operatePanel/gemPanel/bg/scroll/content/gemAds/remainingText"));
    }

    [Fact]
    public void TheStoredLanguagePicksTheTables()
    {
        StartGame();
        PlayerPrefs.SetString("language", "English");
        Restart();
        Assert.Equal(Manager.LanguageType.English, manager.languageType);
        Assert.Equal("HP: 1,000", TextOf("bg/hpText"));
        Assert.Equal("Offline earnings", TextOf("outlinePanel/title/Text"));
        Assert.Equal(manager.soldierName[0], TextOf("operatePanel/battleSoldier/content/#0/nameText"));
    }

    [Fact]
    public void MusicPlaysTracksInTurnNeverOneTwiceAndNoneWhenOff()
    {
        StartGame();
        List<string> played = new List<string>();
        for (int i = 0; i < 20; i++)
        {
            // Each pass lets a frame pick the next clip, then waits out its length so the
            // following frame moves on.
            Host.Frame();
            AudioClip clip = manager._audio.clip;
            played.Add(clip.name);
            Host.Wait(clip.length);
        }
        Assert.All(played, name => Assert.Matches("^bgm_[0-4]$", name));
        Assert.Equal(5, played.Distinct().Count());
        // Skip(1) pairs each name with played[i], the one before it, so no track plays twice in a
        // row.
        Assert.All(played.Skip(1), (name, i) => Assert.NotEqual(played[i], name));

        // With music set to 0, no clip is ever assigned.
        PlayerPrefs.SetInt("music", 0);
        Restart();
        Host.Wait(1);
        Assert.Null(manager._audio.clip);
    }
}
