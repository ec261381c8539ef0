/*
 * Runs a shop panel that turns rewarded ads into gems and Mxb, trades gems for gift points or
 * gold, and opens three mini-games priced in Mxb. Awake caches the UI and starts three one-minute
 * free-play countdowns. OnEnable refreshes the localized texts and the ad icons. Start begins the
 * gem and Mxb ad cooldowns, then hides the panel. The public reward methods grant a prize, reset
 * the matching cooldown and restart its once-a-second InvokeRepeating timer; counters live in
 * PlayerPrefs, and the timers live in fields shared by the timer callbacks and OnEnable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class GemPanel : MonoBehaviour
{
    /// <summary>
    /// Balance is kept under the PlayerPrefs key "mxb" and reads 0 when the key is absent. The
    /// setter also refreshes the on-screen total, so it needs totalMxbText, which Awake caches.
    /// </summary>
    public int Mxb
    {
        get
        {
            return PlayerPrefs.GetInt("mxb");
        }
        set
        {
            PlayerPrefs.SetInt("mxb", value);
            totalMxbText.text = value.ToString();
        }
    }

    private GameObject mask;
    private GameObject slots;
    private GameObject turntable;
    private GameObject fruit;

    /// <summary>
    /// Index 0 is the icon for an available ad and index 1 the icon for an unavailable one;
    /// SetAdsState chooses between them.
    /// </summary>
    private Sprite[] adIcons = new Sprite[2];

    private Transform content;
    private Text adsDesText;
    private Text remainingText;
    private Text switchText;
    private Text switchBtnText;
    private Text switchGoldBtnText;
    private Text switchGoldText;
    private Text mxb_DesText;
    private Text mxb_RemainingText;

    private Text totalMxbText;

    private Text slots_nameText;
    private Text slots_priceText;
    private Text slots_playBtnText;
    private Text turntable_nameText;
    private Text turntable_priceText;
    private Text turntable_playBtnText;
    private Text fruit_nameText;
    private Text fruit_priceText;
    private Text fruit_playBtnText;

    private Button watchBtn;
    private Button switchGiftBtn;
    private Button switchGoldBtn;
    private Button mxb_watchBtn;
    private Button slotsPlayBtn;
    private Button turntablePlayBtn;
    private Button fruitPlayBtn;
    private Button purchasingBtn;

    private Image gemAdsBtnImage;
    private Image mxbAdsBtnImage;

    /// <summary>
    /// Base gems per gem ad. The payout adds the saved "ads" count, which grows by one per reward
    /// up to 40, so payouts run from 10 to 50.
    /// </summary>
    private int adsRewardGem = 10;
    /// <summary>
    /// Seconds left before the gem ad can be watched again; StartGemAdsTimer restores it from
    /// PlayerPrefs.
    /// </summary>
    public int remainingTime;

    /// <summary>
    /// Gem ad cooldown in seconds: 1200 s is 20 minutes.
    /// </summary>
    private int gemAdsTimeGap = 1200;

    private const int switchGift_GemCount = 100;
    private const int switchGold_GemCount = 20;
    /// <summary>
    /// Gold granted per gold trade. OnEnable recomputes it and never lets it fall below
    /// switchGoldMin.
    /// </summary>
    private long switchGold;
    private const int switchGoldMin = 500000;
    private int mxb_reward = 3;
    private int mxb_remainingTime;
    /// <summary>
    /// Mxb ad cooldown in seconds (5 minutes). Start sets it fresh and does not read it from
    /// PlayerPrefs.
    /// </summary>
    private const int mxb_adsTimeGap = 300;

    /// <summary>
    /// Mxb needed to open each mini-game. Each free reward method adds exactly its game's price, so
    /// one free play covers one game.
    /// </summary>
    public const int slotsPrice = 2;
    public const int turntablePrice = 3;
    public const int fruitPrice = 5;

    private GameObject purchasingPanel;

    private Button slotFreeBtn;
    private Button turntableFreeBtn;
    private Button fruitFreeBtn;

    private Text slotTimeText;
    /// <summary>
    /// Countdown in seconds to the next free slots ad. Its text is always "00:ss", so it only reads
    /// correctly below 60.
    /// </summary>
    private int slotsFreeTime = 60;
    private Text turntableTimeText;
    private int turntableFreeTime = 60;
    private Text fruitTimeText;
    private int fruitFreeTime = 60;

    /// <summary>
    /// UpdateAdsRemainingTime caches these strings so OnEnable can show the current gem cooldown
    /// without recomputing it.
    /// </summary>
    private int min;
    private int sec;
    private string min_str;
    private string sec_str;
    private int mxb_min;
    private int mxb_sec;
    private string mxb_minStr;
    private string mxb_secStr;

    private string slotsSec;
    private string turntableSec;
    private string fruitSec;

    /// <summary>
    /// Every child is found by a fixed hierarchy path. If a path is renamed, Find returns null and
    /// the following GetComponent throws a NullReferenceException.
    /// </summary>
    private void Awake()
    {
        content = transform.Find("bg/scroll/content");
        adsDesText = content.Find("gemAds/desText").GetComponent<Text>();
        remainingText = content.Find("gemAds/remainingText").GetComponent<Text>();
        watchBtn = content.Find("gemAds/watchBtn").GetComponent<Button>();
        watchBtn.onClick.AddListener(OnWatchAdsClick);

        switchText = content.Find("switchGift/switchText").GetComponent<Text>();
        switchGiftBtn = content.Find("switchGift/switchBtn").GetComponent<Button>();
        switchBtnText = switchGiftBtn.transform.Find("Text").GetComponent<Text>();
        switchGiftBtn.onClick.AddListener(OnSwitchGiftClick);

        switchGoldText = content.Find("switchGold/switchText").GetComponent<Text>();
        switchGoldBtn = content.Find("switchGold/switchBtn").GetComponent<Button>();
        switchGoldBtnText = switchGoldBtn.transform.Find("Text").GetComponent<Text>();
        switchGoldBtn.onClick.AddListener(OnSwitchGoldClick);

        mxb_DesText = content.Find("mxbAds/desText").GetComponent<Text>();
        mxb_RemainingText = content.Find("mxbAds/remainingText").GetComponent<Text>();
        mxb_watchBtn = content.Find("mxbAds/watchBtn").GetComponent<Button>();
        mxb_watchBtn.onClick.AddListener(OnMxbAdsClick);

        totalMxbText = content.Find("slots/totalMxbText").GetComponent<Text>();

        slots_nameText = content.Find("slots/slots/name").GetComponent<Text>();
        slots_priceText = content.Find("slots/slots/price").GetComponent<Text>();
        slotsPlayBtn = content.Find("slots/slots/playBtn").GetComponent<Button>();
        slots_playBtnText = slotsPlayBtn.transform.Find("Text").GetComponent<Text>();
        slotsPlayBtn.onClick.AddListener(OnSlotsPlayClick);

        turntable_nameText = content.Find("turntable/name").GetComponent<Text>();
        turntable_priceText = content.Find("turntable/price").GetComponent<Text>();
        turntablePlayBtn = content.Find("turntable/playBtn").GetComponent<Button>();
        turntable_playBtnText = turntablePlayBtn.transform.Find("Text").GetComponent<Text>();
        turntablePlayBtn.onClick.AddListener(OnTurntablePlayClick);

        fruit_nameText = content.Find("fruit/name").GetComponent<Text>();
        fruit_priceText = content.Find("fruit/price").GetComponent<Text>();
        fruitPlayBtn = content.Find("fruit/playBtn").GetComponent<Button>();
        fruit_playBtnText = fruitPlayBtn.transform.Find("Text").GetComponent<Text>();
        fruitPlayBtn.onClick.AddListener(OnFruitClick);

        mask = transform.Find("mask").gameObject;
        slots = mask.transform.Find("slots").gameObject;
        turntable = mask.transform.Find("turntable").gameObject;
        fruit = mask.transform.Find("fruit").gameObject;

        gemAdsBtnImage = watchBtn.GetComponent<Image>();
        mxbAdsBtnImage = mxb_watchBtn.GetComponent<Image>();
        adIcons[0] = Resources.Load("Texture/看视频",typeof(Sprite)) as Sprite;
        adIcons[1] = Resources.Load("Texture/断网图标",typeof(Sprite)) as Sprite;

        purchasingPanel = transform.Find("purchasingPanel").gameObject;
        purchasingBtn = content.Find("purchasingBtn").GetComponent<Button>();
        purchasingBtn.onClick.AddListener(()=>
        {
            purchasingPanel.SetActive(true);
        });

        slotFreeBtn = content.Find("slots/slots/freeBtn").GetComponent<Button>();
        slotFreeBtn.onClick.AddListener(OnFreeSlotsClick);
        slotTimeText = slotFreeBtn.transform.Find("timeText").GetComponent<Text>();
        // The free-play timers start at once, tick every second and cancel themselves when they
        // reach zero.
        InvokeRepeating("SlotsTimer",0,1);
        turntableFreeBtn = content.Find("turntable/freeBtn").GetComponent<Button>();
        turntableFreeBtn.onClick.AddListener(OnFreeTurntableClick);
        turntableTimeText = turntableFreeBtn.transform.Find("timeText").GetComponent<Text>();
        InvokeRepeating("TurntableTimer",0,1);
        fruitFreeBtn = content.Find("fruit/freeBtn").GetComponent<Button>();
        fruitFreeBtn.onClick.AddListener(OnFreeFruitClick);
        fruitTimeText = fruitFreeBtn.transform.Find("timeText").GetComponent<Text>();
        InvokeRepeating("FruitTimer",0,1);
    }

    private void OnEnable()
    {
        // Shows the next gem payout: with "ads" at 3, the text reads 13.
        adsDesText.text = Manager.instace.baseLanguage[56].Replace("[value]",(PlayerPrefs.GetInt("ads") + adsRewardGem).ToString());
        // min_str and sec_str are only set once the gem timer has ticked, so the branch for a
        // positive time shows the last tick's values.
        if(remainingTime > 0)
        {
            remainingText.text = Manager.instace.baseLanguage[57] + min_str + "：" + sec_str;
        }
        else
        {
            remainingText.text = Manager.instace.baseLanguage[57] + "00：00";
        }

        mxb_DesText.text = Manager.instace.baseLanguage[56].Replace("[value]",mxb_reward.ToString());
        if(mxb_remainingTime > 0)
        {
            mxb_RemainingText.text = Manager.instace.baseLanguage[57] + mxb_minStr + "：" + mxb_secStr;
        }
        else
        {
            mxb_RemainingText.text = Manager.instace.baseLanguage[57] + "00：00";
        }

        switchText.text = Manager.instace.baseLanguage[59].Replace("[value]",switchGift_GemCount.ToString());
        switchBtnText.text = Manager.instace.baseLanguage[8];

        // Gold offered per trade is five times the saved "damagedMin" value. This parse throws if
        // the key is missing or not a number. The value is capped before the multiply, which
        // would overflow past 1.8e18.
        switchGold = Math.Min(long.Parse(PlayerPrefs.GetString("damagedMin")), 9000000000000000000L / 5)*5;
        // Examples: a "damagedMin" of 80000 gives 400000, which is raised to 500000; a value of
        // 200000 gives 1000000.
        if(switchGold > 9000000000000000000L)
        {
            switchGold = 9000000000000000000L;
        }
        else if(switchGold < switchGoldMin)
        {
            switchGold = switchGoldMin;
        }
        switchGoldText.text = Manager.instace.baseLanguage[66].Replace("[value]", switchGold_GemCount.ToString()).Replace("[gold]",Manager.instace.NumShow(switchGold.ToString()));
        switchGoldBtnText.text = Manager.instace.baseLanguage[8];

        totalMxbText.text = Mxb.ToString();

        slots_nameText.text = Manager.instace.baseLanguage[69];
        turntable_nameText.text = Manager.instace.baseLanguage[70];
        fruit_nameText.text = Manager.instace.baseLanguage[71];
        slots_playBtnText.text = turntable_playBtnText.text = fruit_playBtnText.text = Manager.instace.baseLanguage[67];
        slots_priceText.text = Manager.instace.baseLanguage[68].Replace("[value]",slotsPrice.ToString());
        turntable_priceText.text = Manager.instace.baseLanguage[68].Replace("[value]",turntablePrice.ToString());
        fruit_priceText.text = Manager.instace.baseLanguage[68].Replace("[value]",fruitPrice.ToString());

        // SetAdsState first calls OnDisable to stop any running spin, so turning the panel on
        // again does not stack rotations.
        SetAdsState();
    }

    /// <summary>
    /// Public so it can be called again when ad availability changes. It returns early until Awake
    /// has cached the images. For each placement, an available ad shows icon 0 at rest; an
    /// unavailable one shows icon 1 and turns it 20 degrees every 0.1 s, with endless incremental
    /// loops.
    /// </summary>
    public void SetAdsState()
    {
        if(gemAdsBtnImage == null)
        {
            return;
        }
        OnDisable();
        
        if(Manager.instace.lorbetraAds.CouldShowAds("ShopDiamond"))
        {
            gemAdsBtnImage.sprite = adIcons[0];
            gemAdsBtnImage.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            gemAdsBtnImage.sprite = adIcons[1];
            gemAdsBtnImage.transform.DORotate(new Vector3(0,0,20),0.1f).SetLoops(-1,LoopType.Incremental);
        }
        if(Manager.instace.lorbetraAds.CouldShowAds("ShopLucky"))
        {
            mxbAdsBtnImage.sprite = adIcons[0];
            mxbAdsBtnImage.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            mxbAdsBtnImage.sprite = adIcons[1];
            mxbAdsBtnImage.transform.DORotate(new Vector3(0,0,20),0.1f).SetLoops(-1,LoopType.Incremental);
        }
        // Resizes each button image to the sprite just assigned.
        gemAdsBtnImage.SetNativeSize();
        mxbAdsBtnImage.SetNativeSize();
    }

    private void OnDisable()
    {
        // DORewind puts the icons back at their start rotation, and the spin is killed, so it does
        // not continue while the panel is hidden; SetAdsState starts a new one.
        gemAdsBtnImage.transform.DORewind(true);
        mxbAdsBtnImage.transform.DORewind(true);
        gemAdsBtnImage.transform.DOKill();
        mxbAdsBtnImage.transform.DOKill();
    }

    /// <summary>
    /// Start runs once after the first OnEnable. It starts the gem and Mxb cooldowns and the
    /// purchasing check, then hides the panel, so the panel must be active at scene start for these
    /// to begin.
    /// </summary>
    void Start()
    {
        StartGemAdsTimer();
        mxb_remainingTime = mxb_adsTimeGap;
        InvokeRepeating("UpdateMxbAdsRemainingTime",0,1);
        InvokeRepeating("ShowPurchasingPanel",0,1);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Subtracts the seconds since the saved "outlineTime" from the saved cooldown: 600 saved with
    /// 250 s elapsed gives 350, and a negative result becomes 0. "outlineTime" must hold a
    /// parseable date whenever "adsRemainingTime" exists. CancelInvoke comes first so that calling
    /// this again does not run two timers.
    /// </summary>
    public void StartGemAdsTimer()
    {
        CancelInvoke("UpdateAdsRemainingTime");
        if(PlayerPrefs.HasKey("adsRemainingTime"))
        {
            int time = (int)((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("outlineTime"))).TotalSeconds);
            remainingTime = PlayerPrefs.GetInt("adsRemainingTime") - time;
            if(remainingTime < 0)
            {
                remainingTime = 0;
            }
        }
        else
        {
            remainingTime = 0;
        }
        InvokeRepeating("UpdateAdsRemainingTime",0,1);
    }

    /// <summary>
    /// Ignored while cooling down; otherwise it asks the ad service to show the "ShopDiamond"
    /// placement.
    /// </summary>
    private void OnWatchAdsClick()
    {
        if(remainingTime > 0)
        {
            return;
        }
        Manager.instace.lorbetraAds.ShowAds("ShopDiamond");
    }
    /// <summary>
    /// Pays the base plus the saved count, then raises the count up to the cap of 40. With "ads" at
    /// 40 it pays 50 and stays at 40. It then starts the 1200 s cooldown.
    /// </summary>
    public void AdsGemReward()
    {
        Manager.instace.Gem += PlayerPrefs.GetInt("ads") + adsRewardGem;
        int value = PlayerPrefs.GetInt("ads") + 1;
        if(value > 40)
        {
            value = 40;
        }
        PlayerPrefs.SetInt("ads",value);
        remainingTime = gemAdsTimeGap;
        InvokeRepeating("UpdateAdsRemainingTime",0,1);
        // Shows the next payout, which is one more than the one just paid until the cap is
        // reached.
        adsDesText.text = Manager.instace.baseLanguage[56].Replace("[value]",(PlayerPrefs.GetInt("ads") + adsRewardGem).ToString());
    }

    /// <summary>
    /// Ticks once per second. It decrements first, then formats minutes and seconds with a
    /// full-width colon, so 1200 becomes 1199, shown as "19：59". At zero it shows 00：00 and cancels
    /// itself.
    /// </summary>
    private void UpdateAdsRemainingTime()
    {
        if(remainingTime <= 0)
        {
            remainingText.text = Manager.instace.baseLanguage[57] + "00：00";
            CancelInvoke("UpdateAdsRemainingTime");
            return;
        }
        remainingTime--;
        min = remainingTime / 60;
        sec = remainingTime % 60;
        min_str = min > 9 ? min.ToString() : "0" + min.ToString();
        sec_str = sec > 9 ? sec.ToString() : "0" + sec.ToString();
        remainingText.text = Manager.instace.baseLanguage[57] + min_str + "：" + sec_str;
    }

    private void OnMxbAdsClick()
    {
        if(mxb_remainingTime > 0)
        {
            return;
        }
        Manager.instace.lorbetraAds.ShowAds("ShopLucky");
    }
    /// <summary>
    /// Adds 3 Mxb and restarts the 300 s cooldown with its timer.
    /// </summary>
    public void MxbAdsReward()
    {
        Mxb += mxb_reward;
        mxb_remainingTime = mxb_adsTimeGap;
        InvokeRepeating("UpdateMxbAdsRemainingTime",0,1);
    }
    /// <summary>
    /// Same as the gem timer: 300 ticks to 299 and shows "04：59".
    /// </summary>
    private void UpdateMxbAdsRemainingTime()
    {
        if(mxb_remainingTime <= 0)
        {
            mxb_RemainingText.text = Manager.instace.baseLanguage[57] + "00：00";
            CancelInvoke("UpdateMxbAdsRemainingTime");
            return;
        }
        mxb_remainingTime--;
        mxb_min = mxb_remainingTime / 60;
        mxb_sec = mxb_remainingTime % 60;
        mxb_minStr = mxb_min > 9 ? mxb_min.ToString() : "0" + mxb_min.ToString();
        mxb_secStr = mxb_sec > 9 ? mxb_sec.ToString() : "0" + mxb_sec.ToString();
        mxb_RemainingText.text = Manager.instace.baseLanguage[57] + mxb_minStr + "：" + mxb_secStr;
    }

    /// <summary>
    /// Trades 100 gems for 5 gift points through GiftPanel.Gift. If there are too few gems, it
    /// calls ScaleTween on the gem counter and trades nothing.
    /// </summary>
    private void OnSwitchGiftClick()
    {
        if(Manager.instace.Gem >= switchGift_GemCount)
        {
            Manager.instace.Gem -= switchGift_GemCount;

            Manager.instace.giftPanel.Gift += 5;

            // Killing the old tween and resetting the scale keeps rapid clicks from leaving the
            // text enlarged. The two yoyo loops scale it to 1.05 and back once.
            switchText.transform.DOKill(false);
            switchText.transform.localScale = new Vector3(1,1,1);
            switchText.transform.DOScale(1.05f,0.1f).SetLoops(2,LoopType.Yoyo);
        }
        else
        {
            Manager.instace.ScaleTween(Manager.instace.gemText.transform,1.5f);
        }
    }

    /// <summary>
    /// Trades 20 gems for the switchGold amount computed at the last OnEnable.
    /// </summary>
    private void OnSwitchGoldClick()
    {
        if(Manager.instace.Gem >= switchGold_GemCount)
        {
            Manager.instace.Gem -= switchGold_GemCount;
            Manager.instace.Gold += switchGold;
        }
        else
        {
            Manager.instace.ScaleTween(Manager.instace.gemText.transform,1.5f);
        }
    }

    /// <summary>
    /// Only checks that Mxb covers the price, then shows the mask and the slots game; this method
    /// deducts no Mxb.
    /// </summary>
    private void OnSlotsPlayClick()
    {
        if(Mxb >= slotsPrice)
        {
            mask.SetActive(true);
            slots.SetActive(true);
        }
        else
        {
            Manager.instace.ScaleTween(totalMxbText.transform,1.2f);
        }
    }
    private void OnTurntablePlayClick()
    {
        if(Mxb >= turntablePrice)
        {
            mask.SetActive(true);
            turntable.SetActive(true);
        }
        else
        {
            Manager.instace.ScaleTween(totalMxbText.transform,1.2f);
        }
    }
    private void OnFruitClick()
    {
        if(Mxb >= fruitPrice)
        {
            mask.SetActive(true);
            fruit.SetActive(true);
        }
        else
        {
            Manager.instace.ScaleTween(totalMxbText.transform,1.2f);
        }
    }

    /// <summary>
    /// On the very first run, the first tick saves 1 to "purchasing", so the button appears one
    /// second later. On later runs it appears at the first tick. Polling then stops.
    /// </summary>
    private void ShowPurchasingPanel()
    {
        if(PlayerPrefs.GetInt("purchasing") == 1)
        {
            purchasingBtn.gameObject.SetActive(true);
            CancelInvoke("ShowPurchasingPanel");
        }
        else
        {
            PlayerPrefs.SetInt("purchasing",1);
        }
    }

    /// <summary>
    /// The free slots ad is allowed only after the countdown reaches zero and only when the
    /// "ShopLuckyBandit" placement can show.
    /// </summary>
    private void OnFreeSlotsClick()
    {
        if(slotsFreeTime <= 0)
        {
            if(Manager.instace.lorbetraAds.CouldShowAds("ShopLuckyBandit"))
            {
                Manager.instace.lorbetraAds.ShowAds("ShopLuckyBandit");
            }
        }
    }
    /// <summary>
    /// Counts down once per second and shows "00:ss": 60 becomes 59, shown as "00:59", and 5 shows
    /// as "00:05". At zero it clamps, shows 00:00 and cancels itself.
    /// </summary>
    private void SlotsTimer()
    {
        if(slotsFreeTime <= 0)
        {
            CancelInvoke("SlotsTimer");
            slotsFreeTime = 0;
            slotTimeText.text = "00:00";
        }
        else
        {
            slotsFreeTime -- ;
            slotsSec = slotsFreeTime < 10 ? "0" + slotsFreeTime.ToString() : slotsFreeTime.ToString();
            slotTimeText.text = "00:" + slotsSec;
        }
    }
    /// <summary>
    /// Grants exactly slotsPrice Mxb, opens the slots game and restarts the 60 s countdown and its
    /// timer.
    /// </summary>
    public void FreeSlotReward()
    {
        Mxb += slotsPrice;
        mask.SetActive(true);
        slots.SetActive(true);
        slotsFreeTime = 60;
        InvokeRepeating("SlotsTimer",0,1);
    }

    /// <summary>
    /// Same gating as the free slots button, using the "ShopLuckyWheel" placement and
    /// turntableFreeTime.
    /// </summary>
    private void OnFreeTurntableClick()
    {
        if(turntableFreeTime <= 0)
        {
            if(Manager.instace.lorbetraAds.CouldShowAds("ShopLuckyWheel"))
            {
                Manager.instace.lorbetraAds.ShowAds("ShopLuckyWheel");
            }
        }
    }
    /// <summary>
    /// Same countdown as SlotsTimer, using turntableFreeTime.
    /// </summary>
    private void TurntableTimer()
    {
        if(turntableFreeTime <= 0)
        {
            CancelInvoke("TurntableTimer");
            turntableFreeTime = 0;
            turntableTimeText.text = "00:00";
        }
        else
        {
            turntableFreeTime -- ;
            turntableSec = turntableFreeTime < 10 ? "0" + turntableFreeTime.ToString() : turntableFreeTime.ToString();
            turntableTimeText.text = "00:" + turntableSec;
        }
    }
    /// <summary>
    /// Same as FreeSlotReward, but it adds turntablePrice (3) and opens the turntable.
    /// </summary>
    public void FreeTurntableReward()
    {
        Mxb += turntablePrice;
        mask.SetActive(true);
        turntable.SetActive(true);
        turntableFreeTime = 60;
        InvokeRepeating("TurntableTimer",0,1);
    }

    /// <summary>
    /// Same gating as the free slots button, using the "ShopLuckyFruit" placement and
    /// fruitFreeTime.
    /// </summary>
    private void OnFreeFruitClick()
    {
        if(fruitFreeTime <= 0)
        {
            if(Manager.instace.lorbetraAds.CouldShowAds("ShopLuckyFruit"))
            {
                Manager.instace.lorbetraAds.ShowAds("ShopLuckyFruit");
            }
        }
    }
    /// <summary>
    /// Same countdown as SlotsTimer, using fruitFreeTime.
    /// </summary>
    private void FruitTimer()
    {
        if(fruitFreeTime <= 0)
        {
            CancelInvoke("FruitTimer");
            fruitFreeTime = 0;
            fruitTimeText.text = "00:00";
        }
        else
        {
            fruitFreeTime -- ;
            fruitSec = fruitFreeTime < 10 ? "0" + fruitFreeTime.ToString() : fruitFreeTime.ToString();
            fruitTimeText.text = "00:" + fruitSec;
        }
    }
    /// <summary>
    /// Same as FreeSlotReward, but it adds fruitPrice (5) and opens the fruit game.
    /// </summary>
    public void FreeFruitReward()
    {
        Mxb += fruitPrice;
        mask.SetActive(true);
        fruit.SetActive(true);
        fruitFreeTime = 60;
        InvokeRepeating("FruitTimer",0,1);
    }
}
