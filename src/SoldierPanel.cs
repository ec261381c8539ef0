/*
 * Shows one soldier's details in a collapsible panel and lets the player buy attack-level and
 * attack-speed-level upgrades for it. ShowInfo binds the panel to a SoldierInfoItem, wiring the UI
 * on first use, and fills in portrait, name, skills and costs. UpdateInfo recomputes the shared
 * gold and crystal prices from the soldier's level and race, and caches them in upLvGold and
 * upLvCrystal. The two click handlers read those cached prices, check and deduct the race-specific
 * currencies, and persist the new level to PlayerPrefs. After each purchase they refresh the panel
 * and notify the item and its skills. A saved third-skill choice is read from PlayerPrefs into
 * openSkillID, which UpdateInfo later uses to clear the lock text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class SoldierPanel : MonoBehaviour
{
    private Button soldierInfoItemBtn;//士兵自己的列表，用于收起
    private Button atkUpBtn;//攻击升级
    private Button aspdUpBtn;//攻速升级
    private Button openSkillBtn;//装备技能

    private Image soldierImage;

    private Text nameText;
    private Text lvText;
    private Text atkText;
    private Text aspdText;

    private Text atkLvText;
    private Text atkGainText;
    private Text atkPriceText;
    private Text atkCrystalText;

    private Text aspdLvText;
    private Text aspdGainText;
    private Text aspdPriceText;
    private Text aspdCrystalText;

    private Text skill_0_NameText;
    private Text skill_1_NameText;
    private Text skill_0_DesText;
    private Text skill_1_DesText;
    private Text skill_2_NameText;
    private Text skill_2_DesText;

    private Text skill_0_openLvText;
    private Text skill_1_openLvText;
    private Text skill_2_openLvText;

    private Text openSkillText;

    private Text atkUpBtnText;
    private Text aspdUpBtnText;

    private Text sliderText;
    private Text gainAtkText;
    private Text gainAspdText;

    private Text CritText;

    private Text upStarAtkText;
    private Text upStarAspdText;

    private Slider slider;

    private GameObject atk_crystal;
    private GameObject aspd_crystal;
    private GameObject atk_gold;
    private GameObject aspd_gold;

    private Image atkCrystalImage;
    private Image aspdCrystalImage;

    private RectTransform content;

    /// <summary>
    /// Five star image objects, filled from star_0 to star_4 in GetComponent and handed to
    /// soldierInfoItem.StarShow together with the slider and its label.
    /// </summary>
    private GameObject[] stars = new GameObject[5];

    /// <summary>
    /// Holds the item currently on display; ShowInfo replaces it, and the collapse button and both
    /// upgrade handlers read it at click time rather than at wiring time.
    /// </summary>
    [SerializeField]
    public SoldierInfoItem soldierInfoItem;
    /// <summary>
    /// Index into Manager.instace.skillDes of the stored third skill; it stays -1 until
    /// UpdateSkill_2 finds a saved choice, and UpdateInfo checks for -1 before indexing.
    /// </summary>
    private int openSkillID = -1;

    /// <summary>
    /// Price of the next level, cached by UpdateInfo and read by both click handlers, so UpdateInfo
    /// must have run for the current soldier before any click; attack and speed upgrades share this
    /// one price.
    /// </summary>
    private long upLvGold;
    private long upLvCrystal;

    private OpenSkillPanel openSkillPanel;

    /// <summary>
    /// Looks up every child widget by its hierarchy path and registers the button listeners.
    /// ShowInfo calls it only while soldierInfoItemBtn is still null, so the lookups and
    /// AddListener calls happen once per panel instance rather than once per ShowInfo.
    /// </summary>
    private void GetComponent()
    {
        slider = transform.Find("soldierInfoItem/slider").GetComponent<Slider>();
        stars[0] = transform.Find("soldierInfoItem/star_0/Image").gameObject;
        stars[1] = transform.Find("soldierInfoItem/star_1/Image").gameObject;
        stars[2] = transform.Find("soldierInfoItem/star_2/Image").gameObject;
        stars[3] = transform.Find("soldierInfoItem/star_3/Image").gameObject;
        stars[4] = transform.Find("soldierInfoItem/star_4/Image").gameObject;

        gainAtkText = transform.Find("soldierInfoItem/gainAtkText").GetComponent<Text>();
        gainAspdText = transform.Find("soldierInfoItem/gainAspdText").GetComponent<Text>();
        CritText= transform.Find("soldierInfoItem/CritText").GetComponent<Text>();
        sliderText = slider.transform.Find("Text").GetComponent<Text>();

        upStarAtkText = transform.Find("scroll/content/_atk/upStarAtkText").GetComponent<Text>();
        upStarAspdText = transform.Find("scroll/content/_aspd/upStarAspdText").GetComponent<Text>();
        soldierInfoItemBtn= transform.Find("soldierInfoItem").GetComponent<Button>();
        atkUpBtn = transform.Find("scroll/content/_atk/upBtn").GetComponent<Button>();
        aspdUpBtn = transform.Find("scroll/content/_aspd/upBtn").GetComponent<Button>();

        soldierImage = transform.Find("soldierInfoItem/soldier").GetComponent<Image>();

        nameText= transform.Find("soldierInfoItem/name").GetComponent<Text>();
        lvText = transform.Find("soldierInfoItem/lv").GetComponent<Text>();
        atkText = transform.Find("soldierInfoItem/atk").GetComponent<Text>();
        aspdText = transform.Find("soldierInfoItem/aspd").GetComponent<Text>();

        atkLvText = transform.Find("scroll/content/_atk/lvText").GetComponent<Text>();
        atkGainText = transform.Find("scroll/content/_atk/gainText").GetComponent<Text>();
        atkPriceText = transform.Find("scroll/content/_atk/priceText").GetComponent<Text>();
        atkCrystalText = transform.Find("scroll/content/_atk/crystalText").GetComponent<Text>();

        aspdLvText = transform.Find("scroll/content/_aspd/lvText").GetComponent<Text>();
        aspdGainText = transform.Find("scroll/content/_aspd/gainText").GetComponent<Text>();
        aspdPriceText = transform.Find("scroll/content/_aspd/priceText").GetComponent<Text>();
        aspdCrystalText = transform.Find("scroll/content/_aspd/crystalText").GetComponent<Text>();

        skill_0_DesText = transform.Find("scroll/content/_skill_0/desText").GetComponent<Text>();
        skill_1_DesText = transform.Find("scroll/content/_skill_1/desText").GetComponent<Text>();
        skill_0_NameText = transform.Find("scroll/content/_skill_0/nameText").GetComponent<Text>();
        skill_1_NameText = transform.Find("scroll/content/_skill_1/nameText").GetComponent<Text>();

        openSkillBtn = transform.Find("scroll/content/_skill_2/openSkillBtn").GetComponent<Button>();
        openSkillText = openSkillBtn.GetComponent<Text>();
        skill_2_NameText = transform.Find("scroll/content/_skill_2/nameText").GetComponent<Text>();
        skill_2_DesText = transform.Find("scroll/content/_skill_2/desText").GetComponent<Text>();

        skill_0_openLvText = transform.Find("scroll/content/_skill_0/openLvText").GetComponent<Text>();
        skill_1_openLvText = transform.Find("scroll/content/_skill_1/openLvText").GetComponent<Text>();
        skill_2_openLvText = transform.Find("scroll/content/_skill_2/openLvText").GetComponent<Text>();

        atkUpBtnText = atkUpBtn.transform.Find("Text").GetComponent<Text>();
        aspdUpBtnText = aspdUpBtn.transform.Find("Text").GetComponent<Text>();

        // Gold and crystal icons are children of the price text; UpdateInfo toggles them so only
        // the currency this race pays with is visible.
        atk_crystal = atkPriceText.transform.Find("_crystal").gameObject;
        aspd_crystal = aspdPriceText.transform.Find("_crystal").gameObject;
        atk_gold = atkPriceText.transform.Find("gold").gameObject;
        aspd_gold = aspdPriceText.transform.Find("gold").gameObject;

        atkCrystalImage = atkCrystalText.transform.Find("crystalImage").GetComponent<Image>();
        aspdCrystalImage = aspdCrystalText.transform.Find("crystalImage").GetComponent<Image>();
        openSkillBtn.onClick.AddListener(OnOpenSkillClick);
        content = transform.Find("scroll/content").GetComponent<RectTransform>();
        // Collapsing hides this panel and asks the bound item to redraw itself; the lambda reads
        // the field, so it always targets whichever item ShowInfo bound last.
        soldierInfoItemBtn.onClick.AddListener(delegate
        {
            gameObject.SetActive(false);
            soldierInfoItem.UpdateShow();
        });
        atkUpBtn.onClick.AddListener(OnAtkUpClick);
        aspdUpBtn.onClick.AddListener(OnAspdUpClick);
        openSkillPanel = transform.Find("openSkillPanel").GetComponent<OpenSkillPanel>();
    }

    /// <summary>
    /// Overwrites only the three summary labels with strings formatted by the caller; no lookup or
    /// formatting happens here, so it must not be called before GetComponent has run.
    /// </summary>
    public void UpdateShowSoldierUI(string gainAtk,string gainAspd,string crit)
    {
        gainAtkText.text = gainAtk;
        CritText.text = crit;
        gainAspdText.text = gainAspd;
    }

    /// <summary>
    /// Binds the panel to an item and fills every section, then scrolls to the top and shows it.
    /// The null check on soldierInfoItemBtn makes the first call perform the one-time widget
    /// lookup.
    /// </summary>
    public void ShowInfo(SoldierInfoItem soldierInfoItem)
    {
        if (soldierInfoItemBtn == null)
        {
            GetComponent();
        }
        // Back-reference so the item can reach the panel that is displaying it.
        soldierInfoItem.soldierPanel = this;

        this.soldierInfoItem = soldierInfoItem;

        soldierImage.sprite = soldierInfoItem.soldierImage.sprite;
        // SetNativeSize resizes the image to the new sprite's pixel size, because soldier sprites
        // may differ in dimensions.
        soldierImage.SetNativeSize();
        nameText.text = soldierInfoItem.soldier.name;

        // Both upgrade buttons share the same caption from the localized table.
        atkUpBtnText.text = aspdUpBtnText.text = Manager.instace.baseLanguage[5];
        // The last argument is true here and in OnAtkUpClick, and false in OnAspdUpClick.
        soldierInfoItem.UpStarReward(upStarAtkText, upStarAspdText,true);
        UpdateInfo();

        skill_0_DesText.text = soldierInfoItem.skill_0.skill.Des;
        skill_1_DesText.text = soldierInfoItem.skill_1.skill.Des;
        skill_0_NameText.text = soldierInfoItem.skill_0.skill.SkillName;
        skill_1_NameText.text = soldierInfoItem.skill_1.skill.SkillName;

        // A skill whose OpenLv is above the soldier's level shows the localized lock text with
        // "[value]" replaced by that level. For example, OpenLv 30 at lv 12 shows the text with 30
        // in it, and the line is blank once lv reaches 30.
        if (soldierInfoItem.soldier.lv < soldierInfoItem.skill_0.skill.OpenLv)
        {
            skill_0_openLvText.text = Manager.instace.baseLanguage[50].Replace("[value]", soldierInfoItem.skill_0.skill.OpenLv.ToString());
        }
        else
        {
            skill_0_openLvText.text = string.Empty;
        }

        if (soldierInfoItem.soldier.lv < soldierInfoItem.skill_1.skill.OpenLv)
        {
            skill_1_openLvText.text = Manager.instace.baseLanguage[50].Replace("[value]", soldierInfoItem.skill_1.skill.OpenLv.ToString());
        }
        else
        {
            skill_1_openLvText.text = string.Empty;
        }
        UpdateSkill_2();
        // Resets the scroll content to its origin so every opening starts at the top, whatever the
        // previous soldier's scroll position was.
        content.anchoredPosition = Vector2.zero;
        gameObject.SetActive(true);
    }


    /// <summary>
    /// Reads the third-skill choice stored under the key "soldier_&lt;id&gt;_openSkill". When the
    /// key exists, its value becomes openSkillID and indexes Manager.instace.skillDes for name,
    /// description and unlock level, and the button prompt is cleared. Without a key, the name,
    /// description and lock texts are hidden and the button shows the localized prompt instead.
    /// </summary>
    public void UpdateSkill_2()
    {
        if (PlayerPrefs.HasKey("soldier_" + soldierInfoItem.soldier.id + "_openSkill"))
        {
            openSkillID = PlayerPrefs.GetInt("soldier_" + soldierInfoItem.soldier.id + "_openSkill");
            skill_2_NameText.text = Manager.instace.skillDes[openSkillID].skillName;
            skill_2_DesText.text = Manager.instace.skillDes[openSkillID].des;
            if (soldierInfoItem.soldier.lv < Manager.instace.skillDes[openSkillID].openLv)
            {
                skill_2_openLvText.text = Manager.instace.baseLanguage[50].Replace("[value]", Manager.instace.skillDes[openSkillID].openLv.ToString());
            }
            else
            {
                skill_2_openLvText.text = string.Empty;
            }
            openSkillText.text = string.Empty;
            skill_2_DesText.gameObject.SetActive(true);
            skill_2_NameText.gameObject.SetActive(true);
            skill_2_openLvText.gameObject.SetActive(true);
        }
        else
        {
            openSkillText.text = Manager.instace.baseLanguage[63];
            skill_2_DesText.gameObject.SetActive(false);
            skill_2_NameText.gameObject.SetActive(false);
            skill_2_openLvText.gameObject.SetActive(false);
        }
    }

    public void UpdateAtkText()
    {
        // Passes the attack value to NumShow as a string, so any large-number formatting is left
        // to Manager.
        atkText.text = Manager.instace.baseLanguage[1]+ Manager.instace.NumShow(soldierInfoItem.PanelAtk.ToString());
    }

    public void UpdateAspdText()
    {
        // Values whose default string is longer than five characters are cut to three decimals.
        // For example, 0.123456 becomes "0.123", while 1.25 is shown unchanged.
        aspdText.text = soldierInfoItem.Aspd.ToString().Length > 5 ? Manager.instace.baseLanguage[2] + soldierInfoItem.Aspd.ToString("f3") : Manager.instace.baseLanguage[2]+soldierInfoItem.Aspd.ToString();
    }

    /// <summary>
    /// Refreshes levels, stats, prices, button states, currency icons and unlock texts for the
    /// bound soldier. It recomputes upLvGold and upLvCrystal, which the click handlers later
    /// charge, so it runs after every purchase and inside ShowInfo.
    /// </summary>
    private void UpdateInfo()
    {
        lvText.text = Manager.instace.baseLanguage[0] + soldierInfoItem.soldier.lv.ToString();
        atkLvText.text = Manager.instace.baseLanguage[3] + soldierInfoItem.soldier.atkLv.ToString();
        UpdateAtkText();
        UpdateAspdText();
        atkGainText.text = Manager.instace.baseLanguage[4] + Manager.instace.NumShow(soldierInfoItem.NextLvAtkGain.ToString());

        // The growth rate of the gold price depends on where the race falls in the Race order:
        // below Ancient it is 1.092, from Ancient up to Comb_0 it is 1.097, and from Comb_0 on it
        // is 1.04. It grows with soldier.lv, not with atkLv or aspdLv. For example, base 100 at lv
        // 10 below Ancient gives 100 × 1.092^10 ≈ 241.1, which truncates to 241.
        if (soldierInfoItem.soldier.race < Race.Ancient)
        {
            upLvGold = (long)(soldierInfoItem.baseValue.upLvGoldBaseValue * Mathf.Pow(1.092f, soldierInfoItem.soldier.lv));
        }
        else if (soldierInfoItem.soldier.race < Race.Comb_0)
        {
            upLvGold = (long)(soldierInfoItem.baseValue.upLvGoldBaseValue * Mathf.Pow(1.097f, soldierInfoItem.soldier.lv));

        }
        else
        {
            upLvGold = (long)(soldierInfoItem.baseValue.upLvGoldBaseValue * Mathf.Pow(1.04f, soldierInfoItem.soldier.lv));
        }
        atkPriceText.text = aspdPriceText.text = Manager.instace.NumShow(upLvGold.ToString());
        // The crystal price grows by 1.092 per level for races at or above Comb_0, and by 1.04
        // otherwise. The cast to long truncates, so a small base can round down to 0, and that
        // hides the crystal cost further below.
        upLvCrystal = (long)(soldierInfoItem.baseValue.upLvCrystalBaseValue * Mathf.Pow(soldierInfoItem.soldier.race >= Race.Comb_0 ? 1.092f : 1.04f, soldierInfoItem.soldier.lv));
        atkCrystalText.text = aspdCrystalText.text = Manager.instace.NumShow(upLvCrystal.ToString());

        aspdLvText.text = Manager.instace.baseLanguage[6] + soldierInfoItem.soldier.aspdLv.ToString();
        // Uses the same more-than-five-characters rule as UpdateAspdText to decide when to trim
        // the speed gain to three decimals.
        if (soldierInfoItem.NextLvAspdGain.ToString().Length > 5)
        {
            aspdGainText.text = Manager.instace.baseLanguage[7]+ soldierInfoItem.NextLvAspdGain.ToString("f3");
        }
        else
        {
            aspdGainText.text = Manager.instace.baseLanguage[7]+ soldierInfoItem.NextLvAspdGain;
        }

        // At or above Manager.instace.curLvMax both buttons are disabled. Below it, speed upgrades
        // stop once Aspd is 0.2 or less, while attack upgrades are re-enabled. A non-interactable
        // Unity Button does not raise onClick, so the handlers rely on this for the cap.
        if(soldierInfoItem.soldier.lv >= Manager.instace.curLvMax)
        {
            atkUpBtn.interactable = false;
            aspdUpBtn.interactable = false;
        }
        else
        {
            if(soldierInfoItem.Aspd <= 0.2f)
            {
                aspdUpBtn.interactable = false;
            }
            else
            {
                aspdUpBtn.interactable = true;
            }

            if (!atkUpBtn.interactable)
            {
                atkUpBtn.interactable = true;
            }
        }

        // Races before Comb_0 show the gold icon, and the rest show the crystal icon in the price
        // slot. This matches which balance the click handlers check for upLvGold.
        if (soldierInfoItem.soldier.race < Race.Comb_0)
        {
            atk_gold.SetActive(true);
            aspd_gold.SetActive(true);
            atk_crystal.SetActive(false);
            aspd_crystal.SetActive(false);
        }else
        {
            atk_gold.SetActive(false);
            aspd_gold.SetActive(false);
            atk_crystal.SetActive(true);
            aspd_crystal.SetActive(true);
        }

        // A zero crystal price hides the crystal cost line. The else-if only reactivates the line
        // when it is currently inactive, so an already visible line is left alone.
        if (upLvCrystal == 0)
        {
            atkCrystalText.gameObject.SetActive(false);
        }else if (!atkCrystalText.gameObject.activeSelf)
        {
            atkCrystalText.gameObject.SetActive(true);
        }

        if (upLvCrystal == 0)
        {
            aspdCrystalText.gameObject.SetActive(false);
        }
        else if (!aspdCrystalText.gameObject.activeSelf)
        {
            aspdCrystalText.gameObject.SetActive(true);
        }

        // Each base race shares a crystal sprite with its matching Comb race, at indices 0 through
        // 4, and Holy uses index 5. A race outside these pairs keeps whatever sprite was set
        // before.
        if (soldierInfoItem.soldier.race == Race.Human ||soldierInfoItem.soldier.race == Race.Comb_0)
        {
            atkCrystalImage.sprite = aspdCrystalImage.sprite = Manager.instace.crystalPanel.crystalSprite[0];
        }
        else if (soldierInfoItem.soldier.race == Race.Ogre || soldierInfoItem.soldier.race == Race.Comb_1)
        {
            atkCrystalImage.sprite = aspdCrystalImage.sprite = Manager.instace.crystalPanel.crystalSprite[1];
        }
        else if (soldierInfoItem.soldier.race == Race.Robot || soldierInfoItem.soldier.race == Race.Comb_2)
        {
            atkCrystalImage.sprite = aspdCrystalImage.sprite = Manager.instace.crystalPanel.crystalSprite[2];
        }
        else if (soldierInfoItem.soldier.race == Race.Ghost || soldierInfoItem.soldier.race == Race.Comb_3)
        {
            atkCrystalImage.sprite = aspdCrystalImage.sprite = Manager.instace.crystalPanel.crystalSprite[3];
        }
        else if (soldierInfoItem.soldier.race == Race.Ancient || soldierInfoItem.soldier.race == Race.Comb_4)
        {
            atkCrystalImage.sprite = aspdCrystalImage.sprite = Manager.instace.crystalPanel.crystalSprite[4];
        }
        else if (soldierInfoItem.soldier.race == Race.Holy)
        {
            atkCrystalImage.sprite = aspdCrystalImage.sprite = Manager.instace.crystalPanel.crystalSprite[5];
        }

        // Only clears lock texts once the level is reached; the lock text itself is written by
        // ShowInfo and UpdateSkill_2.
        if (soldierInfoItem.soldier.lv >= soldierInfoItem.skill_0.skill.OpenLv)
        {
            skill_0_openLvText.text = string.Empty;
        }
        if (soldierInfoItem.soldier.lv >= soldierInfoItem.skill_1.skill.OpenLv)
        {
            skill_1_openLvText.text = string.Empty;
        }
        // The openSkillID > -1 guard keeps skillDes from being indexed before any third-skill
        // choice has been loaded.
        if (openSkillID > -1 && soldierInfoItem.soldier.lv >= Manager.instace.skillDes[openSkillID].openLv)
        {
            skill_2_openLvText.text = string.Empty;
        }

        // Passes the star images, slider and label so the item can draw its own star progress.
        soldierInfoItem.StarShow(stars,slider,sliderText);
    }

    /// <summary>
    /// Buys one attack level. First it checks the price currency: Gold for races before Comb_0,
    /// crystalPanel.Space otherwise. The switch then checks the race's crystal balance, and only
    /// after both checks pass does it deduct both amounts. A failed check pulses the short element
    /// with ScaleTween and returns before anything is spent.
    /// </summary>
    private void OnAtkUpClick()
    {
        if (soldierInfoItem.soldier.race < Race.Comb_0)
        {
            if (Manager.instace.Gold < upLvGold)
            {
                Manager.instace.ScaleTween(Manager.instace.goldText.transform, 1.2f);
                return;
            }
        }
        else if (Manager.instace.crystalPanel.Space < upLvGold)
        {
            Manager.instace.ScaleTween(atkPriceText.transform, 1.2f);
            return;
        }

        // Each base race pays upLvGold from Gold and each Comb race pays it from Space. The
        // crystal part comes from Power, Spirit, Reality, Soul or _Time in the same pairs as the
        // sprite mapping, and Holy pays its crystal part from Space.
        switch (soldierInfoItem.soldier.race)
        {
            case Race.Human:
                if (Manager.instace.crystalPanel.Power < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Power -= upLvCrystal;
                break;
            case Race.Comb_0:
                if (Manager.instace.crystalPanel.Power < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel.Power -= upLvCrystal;
                break;
            case Race.Ogre:
                if (Manager.instace.crystalPanel.Spirit < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Spirit -= upLvCrystal;
                break;
            case Race.Comb_1:
                if (Manager.instace.crystalPanel.Spirit < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel.Spirit -= upLvCrystal;
                break;
            case Race.Robot:
                if (Manager.instace.crystalPanel.Reality < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Reality -= upLvCrystal;
                break;
            case Race.Comb_2:
                if (Manager.instace.crystalPanel.Reality < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel.Reality -= upLvCrystal;
                break;
            case Race.Ghost:
                if (Manager.instace.crystalPanel.Soul < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Soul -= upLvCrystal;
                break;
            case Race.Comb_3:
                if (Manager.instace.crystalPanel.Soul < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel.Soul -= upLvCrystal;
                break;
            case Race.Ancient:
                if (Manager.instace.crystalPanel._Time < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel._Time -= upLvCrystal;
                break;
            case Race.Comb_4:
                if (Manager.instace.crystalPanel._Time < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel._Time -= upLvCrystal;
                break;
            case Race.Holy:
                if (Manager.instace.crystalPanel.Space < upLvCrystal)
                {
                    Manager.instace.ScaleTween(atkCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Space -= upLvCrystal;
                break;
        }
        // Persists the new level under "soldier_<id>_atkLv" right away. UpdateInfo then recomputes
        // the prices before the item and its skills are notified of the level change.
        soldierInfoItem.soldier.atkLv++;
        PlayerPrefs.SetInt("soldier_" + soldierInfoItem.soldier.id + "_atkLv", soldierInfoItem.soldier.atkLv);
        soldierInfoItem.UpStarReward(upStarAtkText, upStarAspdText,true);
        UpdateInfo();
        soldierInfoItem.UpdateShowGainAtk();
        soldierInfoItem.allSkill.UpAtkLvCall();
        soldierInfoItem.allSkill.UpLvCall();
    }

    /// <summary>
    /// Mirrors OnAtkUpClick for attack speed with the same prices and currency checks. The gold
    /// shortfall pulse uses scale 1.5 instead of 1.2, and success raises aspdLv instead of atkLv.
    /// </summary>
    private void OnAspdUpClick()
    {
        if (soldierInfoItem.soldier.race < Race.Comb_0)
        {
            if (Manager.instace.Gold < upLvGold)
            {
                Manager.instace.ScaleTween(Manager.instace.goldText.transform, 1.5f);
                return;
            }
        }
        else if (Manager.instace.crystalPanel.Space < upLvGold)
        {
            Manager.instace.ScaleTween(aspdPriceText.transform, 1.2f);
            return;
        }
        switch (soldierInfoItem.soldier.race)
        {
            case Race.Human:
                if (Manager.instace.crystalPanel.Power < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Power -= upLvCrystal;
                break;
            case Race.Comb_0:
                if (Manager.instace.crystalPanel.Power < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel.Power -= upLvCrystal;
                break;
            case Race.Ogre:
                if (Manager.instace.crystalPanel.Spirit < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Spirit -= upLvCrystal;
                break;
            case Race.Comb_1:
                if (Manager.instace.crystalPanel.Spirit < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel.Spirit -= upLvCrystal;
                break;
            case Race.Robot:
                if (Manager.instace.crystalPanel.Reality < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Reality -= upLvCrystal;
                break;
            case Race.Comb_2:
                if (Manager.instace.crystalPanel.Reality < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel.Reality -= upLvCrystal;
                break;
            case Race.Ghost:
                if (Manager.instace.crystalPanel.Soul < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Soul -= upLvCrystal;
                break;
            case Race.Comb_3:
                if (Manager.instace.crystalPanel.Soul < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel.Soul -= upLvCrystal;
                break;
            case Race.Ancient:
                if (Manager.instace.crystalPanel._Time < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel._Time -= upLvCrystal;
                break;
            case Race.Comb_4:
                if (Manager.instace.crystalPanel._Time < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.crystalPanel.Space -= upLvGold;
                Manager.instace.crystalPanel._Time -= upLvCrystal;
                break;
            case Race.Holy:
                if (Manager.instace.crystalPanel.Space < upLvCrystal)
                {
                    Manager.instace.ScaleTween(aspdCrystalText.transform, 1.2f);
                    return;
                }
                Manager.instace.Gold -= upLvGold;
                Manager.instace.crystalPanel.Space -= upLvCrystal;
                break;
        }
        // Stored under "soldier_<id>_aspdLv". UpStarReward gets false here instead of true, and
        // the skills receive UpAspdLvCall before UpLvCall.
        soldierInfoItem.soldier.aspdLv++;
        PlayerPrefs.SetInt("soldier_" + soldierInfoItem.soldier.id + "_aspdLv", soldierInfoItem.soldier.aspdLv);
        soldierInfoItem.UpStarReward(upStarAtkText, upStarAspdText,false);
        UpdateInfo();
        soldierInfoItem.UpdateShowGainAspd();
        soldierInfoItem.allSkill.UpAspdLvCall();
        soldierInfoItem.allSkill.UpLvCall();
    }

    /// <summary>
    /// Hands the bound item to the child OpenSkillPanel.
    /// </summary>
    private void OnOpenSkillClick()
    {
        openSkillPanel.SetInfo(soldierInfoItem);
    }
}
