/*
 * Drives the game's ad and offline-earnings flows end to end through the stub host. Each test
 * starts the game, sets PlayerPrefs keys and Host ad settings (Network, AdsDisabled, AdsSkip),
 * then taps UI paths and advances simulated time with Host.Wait. It then asserts on which panels
 * are active, on texts, on log lines and on manager values. Time away is faked by writing a past
 * "outlineTime", either before a restart (StartAway) or between Host.Pause(true) and
 * Host.Pause(false). The stub activity answers an ad only after Host.AdSeconds, so rewards are
 * checked after WatchAd.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Each prefix ends with a slash so that a child name can be appended; Offline.TrimEnd('/')
    /// gives the list panel's own path.
    /// </summary>
    const string Offline = "outlinePanel/listBg/";
    const string Shop = "operatePanel/gemPanel/bg/scroll/content/";

    // Starts again as if the game had been left `minutes` ago (the quit right after a start saves nothing).
    void StartAway(double minutes)
    {
        // A negative `minutes` puts the saved time in the future, which the clock-set-back test
        // relies on; the string uses the current culture's date format.
        Restart(() => PlayerPrefs.SetString("outlineTime", DateTime.Now.AddMinutes(-minutes).ToString()));
    }

    // The offline panel offers collect alone, and only once `seconds` have passed.
    static void OnlyCollectAfter(float seconds)
    {
        // Checking 0.1 s before the delay and 0.1 s after it brackets the delay: with seconds = 3,
        // the panel is still hidden at 2.9 s and shows collect at 3.1 s.
        Host.Wait(seconds - 0.1f);
        Assert.False(Active(Offline.TrimEnd('/')));
        Host.Wait(0.2f);
        Assert.True(Active(Offline + "cancelBtn"));
        Assert.False(Active(Offline + "adsBtn"));
    }

    // Gold the units earned by fighting since the counts were taken is left out.
    long GoldBeyondFighting(long gold, long damage) => manager.Gold - gold - (manager.soldierInfoItemList.Sum(s => s.totalDamage) - damage);

    // The ad plays to its end; half a second more lets a cooldown tick once.
    static void WatchAd()
    {
        // The stub activity schedules its answer Host.AdSeconds after the show, so the reward
        // arrives inside this wait.
        Host.Wait(Host.AdSeconds + 0.5f);
    }

    void OpenShop()
    {
        Tap("operatePanel/bottomBar/gemPanelBtn");
    }

    [Fact]
    public void FirstStartShowsTheBannerAndOffersTheOfflineAd()
    {
        StartGame();
        Assert.Contains("ad Banner shown", Host.Log);
        Assert.True(Active(Offline + "adsBtn"));
        Assert.Equal("领取", TextOf(Offline + "cancelBtn/Text"));
    }

    [Fact]
    public void CollectingOfflineEarningsTakesBossDamageAndCrystalsButNoGold()
    {
        StartGame();
        // The boss gets far more HP than the offline damage, so it survives and its Hp can be
        // compared exactly.
        PlayerPrefs.SetString("boss_0", "100000000");
        StartAway(9 * 60);
        // Capped at 8 h: unit 0 does 10 every 1.5 s; the crystals make 1 a cycle of 3, 4, 7, 8, 11, 12 s.
        Assert.Equal("192,000", TextOf(Offline + "gold/Text"));
        string[] crystals = { "power", "spirit", "reality", "soul", "time", "space" };
        // 8 h is 28,800 s. Dividing by the cycles gives 9,600, 7,200, 4,114 (from 4,114.3), 3,600,
        // 2,618 (from 2,618.2) and 2,400, with fractions dropped. The gold is 28,800 / 1.5 =
        // 19,200 hits × 10 = 192,000.
        Assert.Equal(new[] { "9,600", "7,200", "4,114", "3,600", "2,618", "2,400" }, crystals.Select(c => TextOf(Offline + c + "/Text")));
        long gold = manager.Gold;
        Assert.True(Host.Tap(Find(Offline + "cancelBtn")));
        // Collecting turns the gold figure into boss damage (100,000,000 - 192,000 = 99,808,000)
        // instead of adding it to Gold.
        Assert.Equal(100000000 - 192000, manager.boss.Hp);
        Assert.Equal(gold, manager.Gold);
        Assert.Equal(9600, manager.crystalPanel.Power);
        Assert.Equal(2400, manager.crystalPanel.Space);
        Assert.False(Active("outlinePanel"));
    }

    [Fact]
    public void AClockSetBackEarnsNothingOffline()
    {
        StartGame();
        // Away for -60 minutes means outlineTime is an hour in the future.
        StartAway(-60);
        Assert.Equal("0", TextOf(Offline + "gold/Text"));
        Assert.Equal("0", TextOf(Offline + "power/Text"));
        Assert.True(Host.Tap(Find(Offline + "cancelBtn")));
        Assert.Equal(0, manager.crystalPanel.Power);
    }

    [Fact]
    public void TheOfflineAdPaysTheGoldTooUnlessSkipped()
    {
        StartGame();
        // With skipping on, the activity answers "offline|1", so the first ad pays nothing.
        Host.AdsSkip = true;
        StartAway(9 * 60);
        long gold = manager.Gold;
        Tap(Offline + "adsBtn");
        // The panel closes on the tap, before the ad has finished.
        Assert.False(Active("outlinePanel"));
        WatchAd();
        Assert.Equal(0, GoldBeyondFighting(gold, 0));

        // Back after 11 minutes away, the panel offers the ad again.
        Host.Pause(true);
        PlayerPrefs.SetString("outlineTime", DateTime.Now.AddMinutes(-11).ToString());
        Host.AdsSkip = false;
        // Resuming reads the rewritten outlineTime and reopens the panel.
        Host.Pause(false);
        Assert.True(Active(Offline + "adsBtn"));
        long earned = long.Parse(TextOf(Offline + "gold/Text").Replace(",", ""));
        // 11 min is 660 s, and 660 / 1.5 × 10 = 4,400 gold. A slip of about one second in the
        // measured time moves this by about 7, hence the range.
        Assert.InRange(earned, 4393, 4407);
        gold = manager.Gold;
        // Taken now so that fighting during the ad is left out of the comparison.
        long damage = manager.soldierInfoItemList.Sum(s => s.totalDamage);
        Tap(Offline + "adsBtn");
        WatchAd();
        Assert.Equal(earned, GoldBeyondFighting(gold, damage));
    }

    [Fact]
    public void TheOfflineListShowsEachUnitsDamageHighestFirstAndCloses()
    {
        StartGame();
        // Two more units unlocked make three rows with unit 0.
        PlayerPrefs.SetInt("soldier_1", 1);
        PlayerPrefs.SetInt("soldier_2", 1);
        StartAway(9 * 60);
        Tap(Offline + "outlineListBtn");
        Transform content = Find("outlineListPanel/bg/view/content").transform;
        Assert.Equal(3, content.childCount);
        long[] damage = Enumerable.Range(0, 3).Select(i => content.GetChild(i).GetComponent<OutlineGrid>().damage).ToArray();
        Assert.Equal(damage.OrderByDescending(d => d), damage);
        // Unit 0 is expected in the last row, which is the one with the least damage in the
        // descending order.
        Assert.Equal(manager.soldierName[0], content.GetChild(2).Find("nameText").GetComponent<Text>().text);
        Tap("outlineListPanel/bg/closeBtn");
        // Activity is checked only after 0.4 s of frames, so the close need not be immediate.
        Host.Wait(0.4f);
        Assert.False(Active("outlineListPanel"));

        // Filled again on coming back, the list starts afresh.
        Tap(Offline + "cancelBtn");
        Host.Pause(true);
        PlayerPrefs.SetString("outlineTime", DateTime.Now.AddMinutes(-11).ToString());
        Host.Pause(false);
        Host.Frame();
        // Still three rows after a second fill, not six: the old rows are replaced.
        Assert.Equal(3, content.childCount);
    }

    [Fact]
    public void WithoutTheOfflineAdOnlyCollectIsOffered()
    {
        // No network: nothing before 10 minutes away; after, collect alone once 3 s have passed.
        Host.Network = false;
        StartGame();
        // Nine minutes is under the ten-minute threshold, so no panel appears.
        StartAway(9);
        Assert.False(Active("outlinePanel"));
        StartAway(11);
        OnlyCollectAfter(3);

        // The offline placement off: after 23 s.
        Host.Network = true;
        // The network is back but only the offline placement is off, which brings a different
        // delay from the no-network case.
        Host.AdsDisabled.Add(LorbetraAds.offline);
        StartAway(11);
        OnlyCollectAfter(23);
    }

    [Fact]
    public void WatchingShopAdsGivesGemsAndTokensThenACooldown()
    {
        StartGame();
        OpenShop();
        Tap(Shop + "gemAds/watchBtn");
        WatchAd();
        Assert.Equal(10, manager.Gem);
        // During the cooldown the second tap shows no ad, so 50 s later the gems are still 10.
        Tap(Shop + "gemAds/watchBtn");
        Host.Wait(Host.AdSeconds + 35);
        Assert.Equal(10, manager.Gem);
        Assert.Equal("剩余时间：19：09", TextOf(Shop + "gemAds/remainingText"));
        // Exactly one gem ad was shown across both taps.
        Assert.Single(Host.Log, l => l == "ad ShopDiamond shown");

        // The token ad waits 5 minutes from the start.
        Tap(Shop + "mxbAds/watchBtn");
        Assert.DoesNotContain("ad ShopLucky shown", Host.Log);
        // With AdSeconds at 15 this is 300 - 30 - 36 = 234 s. Adding the earlier 15.5 s and 50 s
        // waits gives 299.5 s of waiting since the first tap.
        Host.Wait(300 - 2 * Host.AdSeconds - 36);
        Tap(Shop + "mxbAds/watchBtn");
        WatchAd();
        Assert.Equal("3", TextOf(Shop + "slots/totalMxbText"));
        Assert.Equal("剩余时间：04：59", TextOf(Shop + "mxbAds/remainingText"));
    }

    [Fact]
    public void TheGemAdCountStopsAt40()
    {
        StartGame();
        // With the saved count already at 40, one ad gives 50 gems instead of the 10 of a fresh
        // start, and the count is not raised to 41.
        PlayerPrefs.SetInt("ads", 40);
        OpenShop();
        Tap(Shop + "gemAds/watchBtn");
        WatchAd();
        Assert.Equal(50, manager.Gem);
        Assert.Equal(40, PlayerPrefs.GetInt("ads"));
    }

    [Fact]
    public void AdIconsShowWhichAdsAreNotAvailable()
    {
        Host.AdsDisabled.Add(LorbetraAds.gem);
        StartGame();
        OpenShop();
        // Sprite names are the image files' names without extension, as Resources sets them.
        Assert.Equal("断网图标", Get<Image>(Shop + "gemAds/watchBtn").sprite.name);
        Assert.Equal("看视频", Get<Image>(Shop + "mxbAds/watchBtn").sprite.name);
        Tap(Shop + "gemAds/watchBtn");
        WatchAd();
        // A disabled placement is answered "gem|1", so no gems are paid.
        Assert.Equal(0, manager.Gem);
    }

    [Fact]
    public void TradingGemsGivesTalentPointsAndGold()
    {
        StartGame();
        // 120 gems pay for both trades exactly, leaving 0.
        manager.Gem = 120;
        OpenShop();
        long gold = manager.Gold;
        Assert.True(Host.Tap(Find(Shop + "switchGift/switchBtn")));
        Assert.True(Host.Tap(Find(Shop + "switchGold/switchBtn")));
        Assert.Equal(0, manager.Gem);
        Assert.Equal(5, manager.giftPanel.Gift);
        Assert.Equal(gold + 500000, manager.Gold);

        // Short of gems: nothing is spent and the gem counter pulses.
        foreach (string trade in new[] { "switchGold", "switchGift" })
        {
            Host.Wait(1);
            Tap(Shop + trade + "/switchBtn");
            // A gem counter scale other than 1 right after the tap is taken as the pulse.
            Assert.NotEqual(1f, manager.gemText.transform.localScale.x);
        }
        Assert.Equal(0, manager.Gem);
        Assert.Equal(5, manager.giftPanel.Gift);
    }

    [Fact]
    public void AboveTheFloorTheGoldTradeIsFiveTimesTheLeastDamage()
    {
        StartGame();
        PlayerPrefs.SetString("damagedMin", "200000");
        OpenShop();
        // 200,000 × 5 = 1,000,000 gold for 20 gems.
        Assert.Equal("用20宝石兑换1,000,000金币", TextOf(Shop + "switchGold/switchText"));

        // Past 1.8e18 the trade stops at its ceiling.
        PlayerPrefs.SetString("damagedMin", "2000000000000000000");
        // Going to the goods panel and opening the shop again makes the text reflect the new
        // damagedMin.
        Tap("operatePanel/bottomBar/goodsPanelBtn");
        OpenShop();
        // 2e18 × 5 = 1e19 would exceed a long, so the trade stops at 5 × 1.8e18 = 9e18.
        Assert.Equal("用20宝石兑换" + manager.NumShow("9000000000000000000") + "金币", TextOf(Shop + "switchGold/switchText"));
    }

    [Fact]
    public void TheGamesOpenWhenTheTokensSufficeAndFreePlaysAfterAMinute()
    {
        StartGame();
        OpenShop();
        manager.gemPanel.Mxb = 2;
        Tap(Shop + "turntable/playBtn");
        Assert.False(Active("operatePanel/gemPanel/mask"));
        // Two tokens do not open the turntable, so the token counter pulses instead; two are
        // enough for the slots.
        Assert.NotEqual(1f, Find(Shop + "slots/totalMxbText").transform.localScale.x);
        Tap(Shop + "slots/slots/playBtn");
        Assert.True(Active("operatePanel/gemPanel/mask/slots"));

        Tap(Shop + "fruit/freeBtn");
        // Within the first minute the free button shows no ad.
        Assert.DoesNotContain("ad ShopLuckyFruit shown", Host.Log);
        Host.Wait(60);
        Assert.Equal("00:00", TextOf(Shop + "fruit/freeBtn/timeText"));
        Tap(Shop + "fruit/freeBtn");
        WatchAd();
        Assert.Equal(7, manager.gemPanel.Mxb);
        Assert.True(Active("operatePanel/gemPanel/mask/fruit"));
        // 00:59 half a second after the reward means the minute restarts when the ad's answer
        // arrives. Counting from the tap would leave about 00:44.
        Assert.Equal("00:59", TextOf(Shop + "fruit/freeBtn/timeText"));
    }

    [Fact]
    public void ThePurchasingButtonOpensItsPanel()
    {
        StartGame();
        OpenShop();
        Assert.False(Active(Shop + "purchasingBtn"));
        // The purchasing button appears only once 2 s have passed.
        Host.Wait(2);
        Assert.True(Active(Shop + "purchasingBtn"));
        Tap(Shop + "purchasingBtn");
        Assert.True(Active("operatePanel/gemPanel/purchasingPanel"));
    }
}
