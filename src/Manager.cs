/*
 * Runs the main game scene. On a first launch it seeds a new save in PlayerPrefs, then loads the
 * language and balance tables from Resources, connects the bottom-bar buttons to their panels and
 * rebuilds the owned soldiers from saved keys. Gold and Gem are properties whose setters refresh
 * the top-bar text, and other scripts reach this object through the static instace field. Update
 * advances crystal production and counts down to random boss raids, while coroutines loop the
 * background music and refresh the purchase red points on a fixed interval. OnApplicationQuit
 * writes progress back at quit, every 60 seconds and on pause, and coming back after more than ten
 * minutes away opens the offline-reward panel.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.PlayerPrefs;

/// <summary>
/// Awake finds children such as bg, operatePanel, topBar, outlinePanel and outlineListPanel by path
/// under this transform, so those objects must exist under the object this sits on.
/// </summary>
public class Manager : MonoBehaviour
{
    //游戏语言类型
    public enum LanguageType
    {
        Chinese,//中文
        English//英语
    }

    /// <summary>
    /// Assigned in Awake, so other scripts can use it only after this object's Awake has run; a
    /// second Manager would replace it.
    /// </summary>
    public static Manager instace;

    //是否记忆传承
    public bool memoryUp;

    //转生次数
    public int transmigration;

    //基础语言
    public string[] baseLanguage;

    //技能描述
    public SkillDes[] skillDes;

    /// <summary>
    /// One row of the skill table that LoadData parses, taken from the columns name, opening level,
    /// probability and description in that order.
    /// </summary>
    public struct SkillDes
    {
        public string skillName;
        public int openLv;
        public int prob;
        public string des;
    }

    //英雄名
    public string[] soldierName;

    //兵种基础信息
    public BaseValue_soldier[] soldierBaseValue;

    /// <summary>
    /// 英雄并不是单纯的英雄，其中要包含的信息：
    /// 种族1
    /// 基础攻击力1
    /// 攻击力衰减1
    /// 攻击力衰减2
    /// 基础攻速1
    /// 攻速衰减0
    /// 攻速衰减1
    /// 攻速衰减2
    /// 购买金币价格1
    /// 升级金币基础值1
    /// 货币类型(金币0，宝石1)1
    /// 解锁条件1
    /// </summary>
    //兵种基础数值结构
    public struct BaseValue_soldier
    {
        //种族
        public Race race;

        //基础攻击力
        public int baseAtk;

        //前期攻击力衰减
        public float atkDecay_1;

        //后期攻击力衰减
        public float atkDecay_2;

        //基础攻速
        public float baseAspd;

        //前期攻减衰减
        public float aspdDecay_0;

        //前期攻减衰减
        public float aspdDecay_1;

        //后期攻速衰减
        public float aspdDecay_2;

        //购买金币价格
        public long buyPrice;

        //升级金币基础值
        public long upLvGoldBaseValue;

        //货币类型(金币0，宝石1)
        public sbyte currencyType;

        //解锁条件
        public int condition;

        //下级番晶需求量
        public int upLvCrystalBaseValue;
    }

    //剧情提示
    public string[] dialog;

    //boss data
    public string[] bossData;

    //兵种图片数组
    public Object[] spriteArray_soldier;

    //兵种基础信息条目
    private Object obj_soldierInfoItem;

    //战斗兵种媒图板
    private Transform operatePanel;
    private Transform battleSoldier;
    private Transform battleSoldierContent;

    //兵种面板
    public SoldierPanel soldierPanel;

    //水晶面板
    public CrystalPanel crystalPanel;

    //礼包面板
    public GiftPanel giftPanel;

    //宝石面板
    public GemPanel gemPanel;

    //战斗面板按钮
    private Button battlePanelBtn;

    //金板面板按钮
    private Button goodsPanelBtn;

    //礼包面板
    private Button giftPanelBtn;

    //购买面板按钮
    private Button buyPanelBtn;

    //宝石面板按钮
    private Button gemPanelBtn;

    //设置面板按钮
    private Button setPanelBtn;

    //转生按钮
    private Button switchBtn;

    //面板按钮图片
    private Image battlePanelBtnImage;
    private Image goodsPanelBtnImage;
    private Image giftPanelBtnImage;
    private Image buyPanelBtnImage;
    private Image gemPanelBtnImage;
    private Image setPanelBtnImage;
    private Image lastPanelBtnImage;
    /// <summary>
    /// Index 0 is the idle tab sprite and index 1 the selected one, as the tab click handlers apply
    /// them.
    /// </summary>
    private Sprite[] panelBtnSprite = new Sprite[2];

    //小面板
    private GameObject lastPanel;

    private GameObject battlePanel;
    /// <summary>
    /// InsBattleSoldider fills this in the order it is called; the id ordering it restores applies
    /// only to the sibling transforms, not to this list.
    /// </summary>
    public List<SoldierInfoItem> soldierInfoItemList = new List<SoldierInfoItem>();

    //离线奖励
    private GameObject outlinePanel;

    //玩法切换
    private GameObject switchPanel;

    //设置
    private GameObject setPanel;

    //开放提示
    private GameObject buyPanelBtnRedPoint;
    public BuyPanel buyPanel;

    public OutlineListPanel outlineListPanel;

    //金币数量文本
    public Text goldText;
    private long _gold;
    public long Gold
    {
        set
        {
            // A long sum that overflows wraps to a negative number, so a negative value is handled
            // like one above the cap and stored as 9000000000000000000. This setter updates the
            // text but does not save; gold reaches PlayerPrefs only through OnApplicationQuit.
            if (value > 9000000000000000000 || value < 0)
                value = 9000000000000000000;
            _gold = value;
            goldText.text = NumShow(_gold.ToString());
        }
        get { return _gold; }
    }

    //宝石数量文本
    public Text gemText;
    private long _gem;
    public long Gem
    {
        set
        {
            _gem = value;
            gemText.text = NumShow(_gem.ToString());
            // Unlike Gold, each gem change is written to PlayerPrefs at once, and no cap is
            // applied.
            SetString("gem", value.ToString());

        }
        get { return _gem; }
    }

    public Boss boss;

    //等级上限提升
    public int curLvMax;

    //游戏语言
    public LanguageType languageType;

    //BOSS强袭
    private GameObject buffBoss;
    /// <summary>
    /// Seconds left until the next boss raid; Update counts it down, and after each Summon it is
    /// drawn again from InsBuffBossGap.
    /// </summary>
    private float insBuffBossTimer;

    //音频
    public AudioSource _audio;

    //SDK
    public UM uM;
    public LorbetraAds lorbetraAds;

    //首次帧是否结束
    private bool firstFrameEnd;
    private void Awake()
    {
        // Setup runs in a fixed order: boss table, first-run save, resources, UI lookups, language
        // data, roster, then currencies. Each later step depends on the ones before it.
        Application.targetFrameRate = 50;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        instace = this;

        //背景
        Image bg = transform.Find("bg").GetComponent<Image>();

        //转生次数
        int times = GetInt("transmigration");
        // The transmigration count picks a background tint for 1, 2, 3, and 4 or more; 0 keeps the
        // scene's own colour.
        if (times == 1)
        {
            bg.color = new Color(0.9f, 0.84f, 0.39f);
        }
        else if (times == 2)
        {
            bg.color = new Color(0.51f, 0.92f, 0.47f);
        }
        else if (times == 3)
        {
            bg.color = new Color(0.5f, 0.9f, 0.4f);
        }
        if (times >= 4)
        {
            // Clamping to 4 also limits the boss table to Data/boss_0 through Data/boss_4, so
            // three transmigrations load boss_3 and seven load boss_4.
            times = 4;
            bg.color = new Color(0.62f, 0.23f, 0.64f);
        }

        // Loaded before InitData because DataSet reads bossData[1] to seed the saved boss value
        // that OnApplicationQuit later overwrites with boss.Hp.
        bossData = Resources.Load("Data/boss_" + times, typeof(TextAsset)).ToString().Split('\n');

        // Runs before anything below reads the save, so a first launch finds every key it parses,
        // such as gold and gem.
        InitData();

        obj_soldierInfoItem = Resources.Load("Prefab/soldierInfoItem", typeof(Object));
        spriteArray_soldier = Resources.LoadAll("Texture/Soldier", typeof(Sprite));
        spriteArray_soldier.Initialize();

        operatePanel = transform.Find("operatePanel");
        battleSoldier = operatePanel.Find("battleSoldier");
        battleSoldierContent = battleSoldier.Find("content");
        battlePanelBtn = operatePanel.Find("bottomBar/battlePanelBtn").GetComponent<Button>();
        goodsPanelBtn = operatePanel.Find("bottomBar/goodsPanelBtn").GetComponent<Button>();
        giftPanelBtn = operatePanel.Find("bottomBar/giftPanelBtn").GetComponent<Button>();
        buyPanelBtn = operatePanel.Find("bottomBar/buyPanelBtn").GetComponent<Button>();
        gemPanelBtn = operatePanel.Find("bottomBar/gemPanelBtn").GetComponent<Button>();
        setPanelBtn = operatePanel.Find("bottomBar/setPanelBtn").GetComponent<Button>();

        battlePanelBtnImage = battlePanelBtn.GetComponent<Image>();
        goodsPanelBtnImage = goodsPanelBtn.GetComponent<Image>();
        giftPanelBtnImage = giftPanelBtn.GetComponent<Image>();
        buyPanelBtnImage = buyPanelBtn.GetComponent<Image>();
        gemPanelBtnImage = gemPanelBtn.GetComponent<Image>();
        setPanelBtnImage = setPanelBtn.GetComponent<Image>();

        buyPanelBtnRedPoint = buyPanelBtn.transform.Find("redPoint").gameObject;

        // lastPanelBtnImage and lastPanel always refer to the selected tab and its panel, and both
        // start on the battle list.
        lastPanelBtnImage = battlePanelBtnImage;

        battlePanel = battleSoldier.gameObject;

        giftPanel = operatePanel.Find("giftPanel").GetComponent<GiftPanel>();
        gemPanel = operatePanel.Find("gemPanel").GetComponent<GemPanel>();
        setPanel = operatePanel.Find("setPanel").gameObject;
        buyPanel = operatePanel.Find("buyPanel").GetComponent<BuyPanel>();

        lastPanel = battleSoldier.gameObject;

        outlineListPanel = transform.Find("outlineListPanel").GetComponent<OutlineListPanel>();

        //按钮回调
        battlePanelBtn.onClick.AddListener(OnBattlePanelClick);
        goodsPanelBtn.onClick.AddListener(OnCrystalPanelClick);
        giftPanelBtn.onClick.AddListener(OnGiftPanelClick);
        buyPanelBtn.onClick.AddListener(OnBuyPanelClick);
        gemPanelBtn.onClick.AddListener(OnGemPanelClick);
        setPanelBtn.onClick.AddListener(OnSetPanelClick);

        //加载底部按钮图片

        panelBtnSprite[0] = Resources.Load("Texture/功能按钮1", typeof(Sprite)) as Sprite;
        panelBtnSprite[1] = Resources.Load("Texture/功能按钮2", typeof(Sprite)) as Sprite;

        //加载兵种面板
        soldierPanel = operatePanel.Find("soldierPanel").GetComponent<SoldierPanel>();

        //加载水晶面板
        crystalPanel = operatePanel.Find("crystalPanel").GetComponent<CrystalPanel>();

        goldText = transform.Find("topBar/gold/Text").GetComponent<Text>();
        gemText = transform.Find("topBar/gem/Text").GetComponent<Text>();

        boss = transform.Find("bg").GetComponent<Boss>();

        //离线
        outlinePanel = transform.Find("outlinePanel").gameObject;

        //切换
        switchPanel = transform.Find("topBar/switchPanel").gameObject;
        switchBtn = transform.Find("topBar/switchBtn").GetComponent<Button>();
        switchBtn.onClick.AddListener(() => { switchPanel.SetActive(true); });

        //加载boss突袭
        buffBoss = Resources.Load("Prefab/buffBoss", typeof(GameObject)) as GameObject;

        //音频
        _audio = Camera.main.gameObject.GetComponent<AudioSource>();

        insBuffBossTimer = InsBuffBossGap();

        // Must come before the loop below, which passes soldierBaseValue and soldierName entries
        // to each new item.
        LoadData();

        // Rebuilds the owned roster: each sprite index whose soldier_ key is positive gets an
        // item, so soldier_0, set by DataSet, gives at least one item on a fresh save.
        for (int x = 0; x < spriteArray_soldier.Length; x++)
        {
            if (GetInt("soldier_" + x) > 0)
                InsBattleSoldider(x);
        }

        Gold = long.Parse(GetString("gold"));
        Gem = long.Parse(GetString("gem"));

        transmigration = GetInt("transmigration");
        memoryUp = GetInt("memory") != 0;

        // Each transmigration raises the level cap by 50 from 200, so 3 gives 350; from 6 onwards
        // it stays at 500.
        curLvMax = 200 + transmigration * 50;
        if (curLvMax > 500)
            curLvMax = 500;

        GameObject SDK = GameObject.FindGameObjectWithTag("SDK");
        uM = SDK.GetComponent<UM>();
        // The scene needs an object tagged SDK that carries a UM component; the ads component is
        // attached to it here at run time.
        lorbetraAds = SDK.AddComponent<LorbetraAds>();
    }

    private void Start()
    {
        // Switches on the gem and buy panels before ShowBuySoliderRedPoint first runs one second
        // later. That coroutine reads buyPanel.soldierItemList using the same indexes as
        // soldierBaseValue.
        gemPanel.gameObject.SetActive(true);

        crystalPanel.GetComponent();
        crystalPanel.GetInfo();

        buyPanel.gameObject.SetActive(true);
        StartCoroutine(ShowBuySoliderRedPoint(1f));


        StartCoroutine(PlayBgm());
        StartCoroutine(WaitFrame());

        // This launch-time offline check runs while firstFrameEnd is still false, so the panel can
        // open but BackGame is not called. The repeating invoke below makes OnApplicationQuit an
        // autosave every 60 seconds.
        BackApp();
        InvokeRepeating("OnApplicationQuit", 60, 60);

        //第一次进游戏才加载教程弹窗
        if (!HasKey("guide") || GetInt("guide") == 0)
        {
            transform.Find("guidePanel").gameObject.SetActive(true);
        }
        else
        {
            Destroy(transform.Find("guidePanel").gameObject);
        }

        //由于技能出现机制的改变，可能会存在极端情况，基础的普攻怪存在技能，因此如果有基础普攻怪带有技能则需要清空数据重来
        for (int i = 0; i < soldierInfoItemList.Count; i++)
        {
            if (GetInt("soldier_" + soldierInfoItemList[i].soldier.id + "_openSkill") == -1)
            {
                DeleteKey("soldier_" + soldierInfoItemList[i].soldier.id + "_openSkill");
                DeleteAll();
                // The rest of this scene still starts in this frame and reads the save: seed it anew.
                InitData();
                SceneManager.LoadSceneAsync("game");
            }
        }
    }

    public void InitData()
    {
        // soldier_0 equal to 1 marks an existing save, so the defaults below are written once per
        // save; DeleteAll in Start clears that key and lets this run again.
        if (GetInt("soldier_0") == 1) return;
        //宝石
        SetString("gem", "0");
        SetInt("mxb", 0);
        SetInt("gift", 0);
        //转生
        SetInt("transmigration", 0);
        SetString("transmigrationUseTime", System.DateTime.Now.ToString());
        //离线时间：首次启动时离线面板就会读取
        SetString("outlineTime", System.DateTime.Now.ToString());
        //广告
        SetInt("ads", 0);
        //背景音乐
        SetInt("music", 1);
        //语言
        SetString("language", "Chinese");
        //记忆传承
        SetInt("memory", 0);
        //分享
        SetInt("share", 0);
        //分享时间
        SetString("shareTime", string.Empty);
        //评价
        SetInt("rate", 0);
        //购买中
        SetInt("purchasing", 0);
        //礼包
        SetInt("giftBag", 0);
        //新手指引
        SetInt("guide", 0);
        //礼包码
        SetInt("CDKey", 0);
        SetInt("CDKey1", 0);

        // DataSet completes the seeding with the progress keys. It is public and can be called
        // alone, which leaves the one-time keys above untouched.
        DataSet();
    }

    public void DataSet()
    {
        //boss
        SetString("boss", "0");
        // "0" is written first so the key built here is boss_0; its value is the first comma field
        // of bossData[1], the row after the table's first line.
        SetString("boss_" + GetString("boss"), bossData[1].Split(',')[0]);

        //最小伤害
        SetString("damagedMin", "0");

        //金币
        SetString("gold", "0");

        //兵种0
        SetInt("soldier_0", 1);

        SetInt("soldier_0_aspdLv", 0);
        SetInt("soldier_0_atkLv", 0);

        SetInt("giftUse", 0);
        SetFloat("giftAtkPercent_0", 0);
        SetFloat("giftAspd_0", 0);

        //水晶
        SetString("power", "0");
        SetString("spirit", "0");
        SetString("reality", "0");
        SetString("soul", "0");
        SetString("time", "0");
        SetString("space", "0");

        //产出时间
        SetFloat("powerTime", 3);
        SetFloat("spiritTime", 4);
        SetFloat("realityTime", 7);
        SetFloat("soulTime", 8);
        SetFloat("timeTime", 11);
        SetFloat("spaceTime", 12);

        //升级次数
        SetInt("power_lv", default);
        SetInt("spirit_lv", default);
        SetInt("reality_lv", default);
        SetInt("soul_lv", default);
        SetInt("time_lv", default);
        SetInt("space_lv", default);

        //礼包
        SetInt("giftPower", default);
        SetInt("giftSpirit", default);
        SetInt("giftReality", default);
        SetInt("giftSoul", default);
        SetInt("giftTime", default);
        SetInt("giftSpace", default);

        SetFloat("powerGiftPercent", default);
        SetFloat("spiritGiftPercent", default);
        SetFloat("realityGiftPercent", default);
        SetFloat("soulGiftPercent", default);
        SetFloat("timeGiftPercent", default);
        SetFloat("spaceGiftPercent", default);

        //战士属性
        SetString("soldier_0_atk", "0");
        SetFloat("soldier_0_aspd", 0);
        SetFloat("soldier_0_critProb", 0);

        SetString("soldier_0_starAtk_0", "-1");
        SetFloat("soldier_0_starAspd_0", -1);
    }

    private void Update()
    {
        //安卓返回键
        if (Input.GetKey(KeyCode.Escape))
        {
            transform.Find("exitPanel").gameObject.SetActive(true);
        }

        // Crystal production advances once per frame from here, so it only runs while this
        // component updates.
        crystalPanel.ProduceCrystal();


        //BOSS突袭倒计时
        insBuffBossTimer -= Time.deltaTime;
        // The countdown uses frame time, so a raid fires after 60 to 299 seconds of running play,
        // and the timer is then drawn again.
        if (insBuffBossTimer < 0)
        {
            Summon();
            insBuffBossTimer = InsBuffBossGap();
        }
    }

    /// <summary>
    /// 生成boss爆发怪物
    /// </summary>
    public void Summon()
    {
        // Random.Range with int arguments excludes the upper bound, so the raid type is one of 0
        // to 5; the raid is created as a child of the boss transform.
        Instantiate(buffBoss, boss.transform).GetComponent<BuffBoss>().SetInfo((BuffBoss.Type)Random.Range(0, 6), false);
    }

    //boss突袭间隔
    private float InsBuffBossGap()
    {
        // Uses the integer overload, so the result is whole seconds from 60 to 299 inclusive.
        return Random.Range(60, 300);
    }

    /// <summary>
    ///上阵兵种
    /// </summary>
    public void InsBattleSoldider(int id)
    {

        // Builds one roster item for soldier id from the sprite, base values and name at the same
        // index, so those three arrays must line up by id.
        GameObject obj = Instantiate(obj_soldierInfoItem, battleSoldierContent) as GameObject;
        SoldierInfoItem item = obj.GetComponent<SoldierInfoItem>();
        item.SetSoldierInfo(spriteArray_soldier[id] as Sprite, id, soldierBaseValue[id], soldierName[id]);
        soldierInfoItemList.Add(item);
        //重新排序
        if (battleSoldierContent.childCount > 1 && id < battleSoldierContent.GetChild(battleSoldierContent.childCount - 2).GetComponent<SoldierInfoItem>().soldier.id)
            for (int i = battleSoldierContent.childCount - 3; i >= 0; i--)
            {
                // Only runs when the new id is smaller than the previous last child's id. It scans
                // back from the child before that one and places the item right after the first
                // child with a smaller id. With ids 0, 2 and 5 present and 3 added, the scan stops
                // at 2 and the item moves to index 2, giving 0, 2, 3, 5.
                if (id > battleSoldierContent.GetChild(i).GetComponent<SoldierInfoItem>().soldier.id)
                {
                    obj.transform.SetSiblingIndex(i + 1);
                    break;
                }
            }
    }

    //加载数据
    private void LoadData()
    {
        baseLanguage = null;
        string language;
        // Any saved language other than Chinese falls back to English. The letter chosen here is
        // the prefix of every text file name, for example Data/e_base.
        if (GetString("language") == "Chinese")
        {
            languageType = LanguageType.Chinese;
            language = "c";
        }
        else
        {
            languageType = LanguageType.English;
            language = "e";
        }

        //基础语句
        baseLanguage = Resources.Load("Data/" + language + "_base", typeof(TextAsset)).ToString().Split('\n');

        //技能描述
        string[] skillDesDates = Resources.Load("Data/" + language + "_skillDes", typeof(TextAsset)).ToString().Split('\n');
        // The first line of each table is skipped as a header, so the array is one shorter than
        // the number of lines.
        skillDes = new SkillDes[skillDesDates.Length - 1];
        for (int i = 1; i < skillDesDates.Length; i++)
        {
            string[] arSkill = skillDesDates[i].Split(',');
            SkillDes so = new SkillDes();
            so.skillName = arSkill[0];
            so.openLv = int.Parse(arSkill[1]);
            so.prob = int.Parse(arSkill[2]);
            so.des = arSkill[3];
            skillDes[i - 1] = so;
        }

        //兵种名字
        soldierName = Resources.Load("Data/" + language + "_soldierName", typeof(TextAsset)).ToString().Split('\n');

        //兵种基础数值
        if (soldierBaseValue == null)
        {
            string[] soldierBaseValueDates = Resources.Load("Data/soldierBaseValue", typeof(TextAsset)).ToString().Split('\n');
            soldierBaseValue = new BaseValue_soldier[soldierBaseValueDates.Length - 1];
            for (int i = 1; i < soldierBaseValueDates.Length; i++)
            {
                string[] soldierBaseValueDate = soldierBaseValueDates[i].Split(',');
                BaseValue_soldier soldierBaseValue_one = new BaseValue_soldier();
                soldierBaseValue_one.race = (Race)int.Parse(soldierBaseValueDate[0]);
                soldierBaseValue_one.baseAtk = int.Parse(soldierBaseValueDate[1]);
                soldierBaseValue_one.atkDecay_1 = float.Parse(soldierBaseValueDate[2]);
                soldierBaseValue_one.atkDecay_2 = float.Parse(soldierBaseValueDate[3]);
                soldierBaseValue_one.baseAspd = float.Parse(soldierBaseValueDate[4]);
                soldierBaseValue_one.aspdDecay_0 = float.Parse(soldierBaseValueDate[5]);
                soldierBaseValue_one.aspdDecay_1 = float.Parse(soldierBaseValueDate[6]);
                soldierBaseValue_one.aspdDecay_2 = float.Parse(soldierBaseValueDate[7]);
                // File columns 8 to 10 hold upgrade gold, upgrade crystal and buy price, an order
                // that differs from the struct's field order.
                soldierBaseValue_one.upLvGoldBaseValue = long.Parse(soldierBaseValueDate[8]);
                soldierBaseValue_one.upLvCrystalBaseValue = int.Parse(soldierBaseValueDate[9]);
                soldierBaseValue_one.buyPrice = long.Parse(soldierBaseValueDate[10]);
                soldierBaseValue_one.currencyType = sbyte.Parse(soldierBaseValueDate[11]);
                soldierBaseValue_one.condition = int.Parse(soldierBaseValueDate[12]);
                soldierBaseValue[i - 1] = soldierBaseValue_one;
            }
        }

        //剧情信息
        dialog = null;
        dialog = Resources.Load("Data/" + language + "_dialog", typeof(TextAsset)).ToString().Split('\n');
    }

    //战斗
    private void OnBattlePanelClick()
    {
        // Each tab handler returns early when its tab is already selected, then swaps the two
        // button sprites and records the new pair. Here the previous panel is always hidden,
        // because it cannot be the battle list.
        if (lastPanelBtnImage == battlePanelBtnImage) return;
        battlePanelBtnImage.sprite = panelBtnSprite[1];
        lastPanelBtnImage.sprite = panelBtnSprite[0];
        lastPanelBtnImage = battlePanelBtnImage;
        lastPanel.SetActive(false);
        lastPanel = battleSoldier.gameObject;

        battleSoldier.gameObject.SetActive(true);
    }

    //水晶
    private void OnCrystalPanelClick()
    {
        if (lastPanelBtnImage == goodsPanelBtnImage) return;
        goodsPanelBtnImage.sprite = panelBtnSprite[1];
        lastPanelBtnImage.sprite = panelBtnSprite[0];
        lastPanelBtnImage = goodsPanelBtnImage;
        // Other tabs never hide the battle list: they open over it, and only the previously opened
        // non-battle panel is closed.
        if (lastPanel != battlePanel)
            lastPanel.SetActive(false);

        lastPanel = crystalPanel.gameObject;
        crystalPanel.gameObject.SetActive(true);
    }

    //礼包
    private void OnGiftPanelClick()
    {
        if (lastPanelBtnImage == giftPanelBtnImage) return;
        giftPanelBtnImage.sprite = panelBtnSprite[1];
        lastPanelBtnImage.sprite = panelBtnSprite[0];
        lastPanelBtnImage = giftPanelBtnImage;
        if (lastPanel != battlePanel)
            lastPanel.SetActive(false);
        lastPanel = giftPanel.gameObject;

        giftPanel.gameObject.SetActive(true);
    }


    //购买面板
    private void OnBuyPanelClick()
    {
        if (lastPanelBtnImage == buyPanelBtnImage) return;
        buyPanelBtnImage.sprite = panelBtnSprite[1];
        lastPanelBtnImage.sprite = panelBtnSprite[0];
        lastPanelBtnImage = buyPanelBtnImage;
        if (lastPanel != battlePanel)
            lastPanel.SetActive(false);
        lastPanel = buyPanel.gameObject;

        buyPanel.gameObject.SetActive(true);
    }

    //宝石面板
    private void OnGemPanelClick()
    {
        if (lastPanelBtnImage == gemPanelBtnImage) return;
        gemPanelBtnImage.sprite = panelBtnSprite[1];
        lastPanelBtnImage.sprite = panelBtnSprite[0];
        lastPanelBtnImage = gemPanelBtnImage;
        if (lastPanel != battlePanel)
            lastPanel.SetActive(false);
        lastPanel = gemPanel.gameObject;

        gemPanel.gameObject.SetActive(true);
    }

    //设置
    private void OnSetPanelClick()
    {
        if (lastPanelBtnImage == setPanelBtnImage) return;
        setPanelBtnImage.sprite = panelBtnSprite[1];
        lastPanelBtnImage.sprite = panelBtnSprite[0];
        lastPanelBtnImage = setPanelBtnImage;
        if (lastPanel != battlePanel)
            lastPanel.SetActive(false);

        lastPanel = setPanel;
        setPanel.SetActive(true);
    }

    //Dotween
    public void ScaleTween(Transform tsf, float scale)
    {
        // Killing running tweens and resetting to scale 1 first keeps repeated taps from stacking
        // the scale. Six yoyo loops of 0.1 seconds go out and back three times, about 0.6 seconds
        // in all, and end at scale 1.
        tsf.DOKill();
        tsf.localScale = new Vector3(1, 1, 1);
        tsf.DOScale(scale, 0.1f).SetEase(Ease.InQuad).SetLoops(6, LoopType.Yoyo);
    }

    /// <summary>
    /// 数字规一化
    /// </summary>
    public string NumShow(string s)
    {
        //小于等于3位
        if (s.Length < 4)
            return s;
        // Commas go in from the right. Each later insert lands further left, so positions taken
        // from the original length stay valid: 1234567 becomes 1234,567 and then 1,234,567.
        if (s.Length > 3 && s.Length <= 6)
            return s.Insert(s.Length - 3, ",");
        if (s.Length > 6 && s.Length <= 9)
            return s.Insert(s.Length - 3, ",").Insert(s.Length - 6, ",");
        if (s.Length > 9 && s.Length <= 12)
            return s.Insert(s.Length - 3, ",").Insert(s.Length - 6, ",").Insert(s.Length - 9, ",");
        if (s.Length > 12 && s.Length <= 15)
            return s.Insert(s.Length - 3, ",").Insert(s.Length - 6, ",").Insert(s.Length - 9, ",").Insert(s.Length - 12, ",");
        if (s.Length > 15 && s.Length <= 18)
            return s.Insert(s.Length - 3, ",").Insert(s.Length - 6, ",").Insert(s.Length - 9, ",").Insert(s.Length - 12, ",").Insert(s.Length - 15, ",");
        if (s.Length > 18 && s.Length <= 21)
            return s.Insert(s.Length - 3, ",").Insert(s.Length - 6, ",").Insert(s.Length - 9, ",").Insert(s.Length - 12, ",").Insert(s.Length - 15, ",").Insert(s.Length - 18, ",");
        // Longer inputs come back without separators; a long has at most 19 digits, which the
        // branches above already cover.
        return s;
    }

    /// <summary>
    /// 种族类型切换
    /// </summary>
    public string RaceShowSwitch(Race race)
    {
        // Race names are entries 28 to 33 of baseLanguage, and entry 34 is returned for any other
        // value.
        switch (race)
        {
            case Race.Human:
                return baseLanguage[28];
            case Race.Ogre:
                return baseLanguage[29];
            case Race.Robot:
                return baseLanguage[30];
            case Race.Ghost:
                return baseLanguage[31];
            case Race.Ancient:
                return baseLanguage[32];
            case Race.Holy:
                return baseLanguage[33];
        }
        return baseLanguage[34];
    }

    private IEnumerator WaitFrame()
    {
        // Resumes after one frame. From then on the save and resume handlers below no longer
        // return early.
        yield return null;
        firstFrameEnd = true;
    }

    //锁屏时保存所有数据
    private void OnApplicationQuit()
    {
        // Besides running at quit, this is called every 60 seconds through InvokeRepeating and
        // whenever the app pauses. The outlineTime written here is the point BackApp measures the
        // time away from.
        if (!firstFrameEnd) return;
        // Only the current boss's value is saved, under a key built from its own id.
        SetString("boss_" + boss.bossID, boss.Hp.ToString());
        SetString("gold", Gold.ToString());
        SetString("outlineTime", System.DateTime.Now.ToString());
        SetInt("adsRemainingTime", gemPanel.remainingTime);
    }

    private void OnApplicationPause(bool pause)
    {
        if (!firstFrameEnd) return;
        // Resuming restarts the gem ad timer and checks for an offline reward; pausing saves
        // exactly as quitting does.
        if (!pause)
        {
            gemPanel.StartGemAdsTimer();
            BackApp();
        }
        else
        {
            OnApplicationQuit();
        }
    }

    /// <summary>
    /// 返回游戏
    /// </summary>
    private void BackApp()
    {
        // The activeSelf check stops an open panel from being opened again and its timeout
        // coroutine from starting twice.
        if (HasKey("outlineTime") && !outlinePanel.activeSelf)
        {
            // More than ten minutes away opens the offline reward; 601 seconds since the last save
            // qualifies and 600 does not. DateTime.Parse reads the format that
            // DateTime.Now.ToString wrote.
            if ((System.DateTime.Now - System.DateTime.Parse(GetString("outlineTime"))).TotalSeconds > 600)
            {
                outlinePanel.SetActive(true);

                StartCoroutine(NotNetwork(outlinePanel.GetComponent<OutlinePanel>()));
                if (firstFrameEnd) lorbetraAds.BackGame();
            }
        }

    }

    /// <summary>
    /// 启动广告加载超时检测
    /// </summary>
    private IEnumerator NotNetwork(OutlinePanel outlinePanel)
    {
        // Reports failure to the panel after 3 seconds with no network, or after a further 20
        // seconds if the ad has still not loaded. If the ad has loaded by then, the coroutine ends
        // without calling the panel.
        yield return new WaitForSeconds(3);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            outlinePanel.AdLoadFailed();
            yield break;
        }
        yield return new WaitForSeconds(20);
        if (!lorbetraAds.adsLoadSuccess)
        {
            outlinePanel.AdLoadFailed();
            yield break;
        }
    }


    //评价
    private void OpenRatePanel()
    {
        Instantiate(Resources.Load("Prefab/ratePanel", typeof(GameObject)), transform);
    }

    private int lastBgm = -1;
    public IEnumerator PlayBgm()
    {
        // With music off the chain stops here, and nothing else in this class starts it again.
        if (GetInt("music") == 0) yield break;
        yield return null;
        // Draws again until the index differs from lastBgm, so among bgm_0 to bgm_4 no track plays
        // twice in a row.
        int index = 0;
        do
            index = Random.Range(0, 5);
        while (index == lastBgm);
        AudioClip clip = Resources.Load("Bgm/bgm_" + index, typeof(AudioClip)) as AudioClip;
        _audio.clip = clip;
        _audio.Play();
        lastBgm = index;
        StartCoroutine(ChangeBgm(clip));
    }

    private IEnumerator ChangeBgm(AudioClip clip)
    {
        // Waits for the length of the clip, then picks the next track. Calling the public PlayBgm
        // from elsewhere starts a second chain that runs alongside this one.
        yield return new WaitForSeconds(clip.length);
        StartCoroutine(PlayBgm());
    }

    //兵种购买红点
    public IEnumerator ShowBuySoliderRedPoint(float time)
    {
        // Stops rescheduling once every soldier is on the roster; until then it runs again every
        // time seconds.
        if (soldierInfoItemList.Count == soldierBaseValue.Length)
            yield break;
        yield return new WaitForSeconds(time);
        bool show = false;
        for (int i = 0; i < soldierBaseValue.Length; i++)
        {
            // A gold-priced soldier only needs enough gold and no soldier_ key equal to 1. A
            // gem-priced one also needs the soldier named by its condition column to be owned.
            if (soldierBaseValue[i].currencyType == 0)
            {
                // buyPanel.soldierItemList is indexed by the same i as soldierBaseValue, so the
                // two must keep the same order and length.
                if (Gold >= soldierBaseValue[i].buyPrice && GetInt("soldier_" + buyPanel.soldierItemList[i].id) != 1)
                {
                    buyPanel.soldierItemList[i].redPoint.SetActive(true);
                    show = true;
                }
                else if (buyPanel.soldierItemList[i].redPoint.activeSelf)
                {
                    buyPanel.soldierItemList[i].redPoint.SetActive(false);
                }

            }
            else
            {
                if (Gem >= soldierBaseValue[i].buyPrice && GetInt("soldier_" + buyPanel.soldierItemList[i].id) != 1 && GetInt("soldier_" + soldierBaseValue[i].condition) == 1)
                {
                    buyPanel.soldierItemList[i].redPoint.SetActive(true);
                    show = true;
                }
                else if (buyPanel.soldierItemList[i].redPoint.activeSelf)
                {
                    buyPanel.soldierItemList[i].redPoint.SetActive(false);
                }
            }
        }
        // The tab's dot shows while at least one soldier can be bought and hides when none can.
        if (show && !buyPanelBtnRedPoint.activeSelf)
            buyPanelBtnRedPoint.SetActive(true);

        if (!show)
            buyPanelBtnRedPoint.SetActive(false);

        StartCoroutine(ShowBuySoliderRedPoint(time));
    }
}
