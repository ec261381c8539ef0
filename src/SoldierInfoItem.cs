/*
 * Runs one battle unit. SetSoldierInfo loads the unit's saved levels and bonuses; then each frame
 * Update adds Time.deltaTime to a timer and, once TotalAspd seconds have passed, hits the boss,
 * lets AllSkill react and refreshes the texts. Attack and interval are recomputed on every read
 * from BaseValue_soldier, saved skill bonuses, unsaved temporary bonuses, race talents in
 * PlayerPrefs and star rewards. SetSoldierInfo must run before the first Update, since key,
 * soldier and baseValue come from it. While SoldierPanel shows this unit, the text updates are
 * pushed to it too.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.PlayerPrefs;

/// <summary>
/// One unit on the battle list. It attacks the boss every TotalAspd seconds and keeps the unit's stats: level stats
/// from BaseValue_soldier, skill bonuses (saved ones and temporary ones), talents and star rewards.
/// </summary>
public class SoldierInfoItem : MonoBehaviour
{
    public Soldier soldier;
    public Image soldierImage;
    public SoldierPanel soldierPanel;
    public Manager.BaseValue_soldier baseValue;
    /// <summary>
    /// SetSoldierInfo calls InitCall on it once, and Update calls AttackingCall after each timed
    /// hit.
    /// </summary>
    public AllSkill allSkill;
    public SkillItem skill_0;
    public SkillItem skill_1;

    //自带的两个技巧，加上购买的一个
    public List<int> skillIDList = new List<int>();

    //累计伤害
    public long totalDamage;

    //星级：每40级一颗，共5颗
    private const int starGap = 40;
    private const int starCount = 5;

    private Text nameText;
    private Text lvText;
    private Text atkText;
    private Text aspdText;
    private Text skillText;
    private float attackTimer;
    private string key;

    /// <summary>
    /// The setters save to PlayerPrefs at once. SetSoldierInfo fills the backing fields directly,
    /// so loading does not write the values back.
    /// </summary>
    private long skillAtk;
    public long SkillAtk
    {
        get { return skillAtk; }
        set
        {
            skillAtk = value;
            // Saved as a string, since PlayerPrefs has no long type.
            SetString(key + "_atk", value.ToString());
        }
    }

    private float skillAspd;
    public float SkillAspd
    {
        get { return skillAspd; }
        set
        {
            skillAspd = value;
            SetFloat(key + "_aspd", value);
        }
    }

    private float critProb;
    public float CritProb
    {
        get { return critProb; }
        set
        {
            critProb = value;
            SetFloat(key + "_critProb", value);
        }
    }

    //临时加成，不保存
    public long SkillTempAtk;
    public float SkillTempAspd;
    public float SkillTempCritProb;

    // Attack from atkLv: atkDecay_1 a level up to level 100, atkDecay_2 after.
    private long LevelAtk(int atkLv)
    {
        // For example, baseAtk 10, atkDecay_1 0.1, atkDecay_2 0.05 at level 120 gives 10 × (1 +
        // 0.1 × 100 + 0.05 × 20) = 120.
        return (long)(baseValue.baseAtk * (1.0 + baseValue.atkDecay_1 * Mathf.Min(atkLv, 100) + baseValue.atkDecay_2 * Mathf.Max(atkLv - 100, 0)));
    }

    public long PanelAtk
    {
        // Level attack, saved skill attack and star attack are summed first, and then the race's
        // talent percent scales the total. For example, 100 + 20 + 0 at 10 percent gives 132.
        get { return (long)((LevelAtk(soldier.atkLv) + SkillAtk + StarReward(true)) * (1 + GetFloat("giftAtkPercent_" + (int)soldier.race) / 100.0)); }
    }

    public long TotalAtk
    {
        // Temporary skill attack is added after the talent percent, so the percent does not scale
        // it.
        get { return PanelAtk + SkillTempAtk; }
    }

    public long NextLvAtkGain
    {
        // A difference of two level values, so the gain switches from atkDecay_1 to atkDecay_2 at
        // level 100.
        get { return LevelAtk(soldier.atkLv + 1) - LevelAtk(soldier.atkLv); }
    }

    // Seconds a hit saved by the next speed level: aspdDecay_0 up to level 50, aspdDecay_1 up to 100, aspdDecay_2 after.
    public float NextLvAspdGain
    {
        get { return soldier.aspdLv < 50 ? baseValue.aspdDecay_0 : soldier.aspdLv < 100 ? baseValue.aspdDecay_1 : baseValue.aspdDecay_2; }
    }

    //攻击间隔（秒），越小越快，不低于0.2
    public float Aspd
    {
        get
        {
            int lv = soldier.aspdLv;
            // Each band counts only its own levels. At level 120 the gain is 50 × aspdDecay_0 + 50
            // × aspdDecay_1 + 20 × aspdDecay_2.
            float levelGain = baseValue.aspdDecay_0 * Mathf.Min(lv, 50) + baseValue.aspdDecay_1 * Mathf.Min(Mathf.Max(lv - 50, 0), 50) + baseValue.aspdDecay_2 * Mathf.Max(lv - 100, 0);
            // Level gain, saved skill speed, race speed talent and star speed are all subtracted
            // from the base seconds. For example, base 2.0, level gain 0.5, skill 0.1, talent 0.05
            // and no stars give 1.35 s.
            return Mathf.Max(soldier.aspd - levelGain - SkillAspd - GetFloat("giftAspd_" + (int)soldier.race) - (float)StarReward(false), 0.2f);
        }
    }

    public float TotalAspd
    {
        // Temporary speed is taken off after the first floor, and the result is floored again.
        get { return Mathf.Max(Aspd - SkillTempAspd, 0.2f); }
    }

    //暴击率（百分比）
    public float TotalCritProb
    {
        get { return CritProb + SkillTempCritProb; }
    }

    //每秒伤害，用于离线收益
    public float DPS
    {
        // For example, 132 attack at 1.35 s gives about 97.8 a second; crits are not counted.
        get { return TotalAtk / TotalAspd; }
    }

    private void Awake()
    {
        soldierImage = transform.Find("soldierImage").GetComponent<Image>();
        nameText = transform.Find("nameText").GetComponent<Text>();
        lvText = transform.Find("lvText").GetComponent<Text>();
        atkText = transform.Find("atkText").GetComponent<Text>();
        aspdText = transform.Find("aspdText").GetComponent<Text>();
        skillText = transform.Find("skillText").GetComponent<Text>();
        skill_0 = transform.Find("skill_0").GetComponent<SkillItem>();
        skill_1 = transform.Find("skill_1").GetComponent<SkillItem>();
        allSkill = GetComponent<AllSkill>();
        // Tapping the row hands this unit to SoldierPanel.ShowInfo.
        GetComponent<Button>().onClick.AddListener(() => { Manager.instace.soldierPanel.ShowInfo(this); });
    }

    public void SetSoldierInfo(Sprite sprite, int id, Manager.BaseValue_soldier baseValue, string name)
    {
        this.baseValue = baseValue;
        key = "soldier_" + id;
        soldier = new Soldier();
        soldier.id = id;
        soldier.name = name;
        soldier.race = baseValue.race;
        soldier.aspd = baseValue.baseAspd;
        soldier.atkLv = GetInt(key + "_atkLv");
        soldier.aspdLv = GetInt(key + "_aspdLv");
        // The "0" default gives long.Parse a number for a unit whose key was never written.
        skillAtk = long.Parse(GetString(key + "_atk", "0"));
        skillAspd = GetFloat(key + "_aspd");
        critProb = GetFloat(key + "_critProb");

        soldierImage.sprite = sprite;
        soldierImage.SetNativeSize();
        nameText.text = name;

        // A unit with id n owns skills 2n and 2n+1, and the one bought on OpenSkillPanel.
        skill_0.SetSkill(id * 2);
        skill_1.SetSkill(id * 2 + 1);
        skillIDList.Add(id * 2);
        skillIDList.Add(id * 2 + 1);
        // A unit with no bought skill keeps two entries in skillIDList.
        if (HasKey(key + "_openSkill"))
            skillIDList.Add(GetInt(key + "_openSkill"));

        UpdateShow();
        // Runs last, after the stats and skillIDList are set.
        allSkill.InitCall();
    }

    private void Update()
    {
        // Read once, so the same interval decides the hit and is subtracted.
        float aspd = TotalAspd;
        attackTimer += Time.deltaTime;
        if (attackTimer < aspd)
            return;
        // Subtracting keeps the leftover time. At most one timed hit happens per frame, even after
        // a long frame.
        attackTimer -= aspd;
        Attacking(TotalAtk);
        allSkill.AttackingCall();
        UpdateShow();
    }

    /// <summary>
    /// One hit on the boss; a crit (TotalCritProb percent) doubles it.
    /// </summary>
    public void Attacking(long damage)
    {
        // A TotalCritProb of 25 doubles about one hit in four.
        if (Random.Range(0f, 100f) < TotalCritProb)
            damage *= 2;
        // isSkill is false, so the boss applies the race resistance to this damage.
        Manager.instace.boss.Damaged(damage, this, false);
    }

    public void ShowSkillResult(string skillName)
    {
        skillText.text = skillName;
        // Cancelling the pending hide restarts the one-second display for each new message.
        CancelInvoke("HideSkillResult");
        Invoke("HideSkillResult", 1);
    }

    public void ShowSkillResult(string skillName, long value)
    {
        ShowSkillResult(skillName + " " + Manager.instace.NumShow(value.ToString()));
    }

    public void ShowSkillResult(string skillName, float value)
    {
        // Floats are shown with three decimals.
        ShowSkillResult(skillName + " " + value.ToString("f3"));
    }

    private void HideSkillResult()
    {
        skillText.text = string.Empty;
    }

    public void UpdateShow()
    {
        // UpdateShowGainAtk already pushes the gains to the open panel.
        UpdateShowGainAtk();
        UpdateShowAspd();
    }

    public void UpdateShowAspd()
    {
        aspdText.text = Manager.instace.baseLanguage[2] + Aspd.ToString("0.###");
        if (PanelShowsThis())
            soldierPanel.UpdateAspdText();
    }

    public void UpdateShowGainAtk()
    {
        lvText.text = Manager.instace.baseLanguage[0] + soldier.lv;
        atkText.text = Manager.instace.baseLanguage[1] + Manager.instace.NumShow(PanelAtk.ToString());
        if (PanelShowsThis())
        {
            soldierPanel.UpdateAtkText();
            UpdateShowSoldierUI();
        }
    }

    /// <summary>
    /// Used after a speed upgrade. It leaves the attack text as it was and refreshes the level, the
    /// interval and, if the panel shows this unit, the bonus line.
    /// </summary>
    public void UpdateShowGainAspd()
    {
        lvText.text = Manager.instace.baseLanguage[0] + soldier.lv;
        UpdateShowAspd();
        if (PanelShowsThis())
            UpdateShowSoldierUI();
    }

    private bool PanelShowsThis()
    {
        // True only while the panel is active and its current item is this one.
        return soldierPanel != null && soldierPanel.gameObject.activeSelf && soldierPanel.soldierInfoItem == this;
    }

    // The panel shows the temporary skill gains beside the stats, and the crit chance.
    private void UpdateShowSoldierUI()
    {
        // Only positive temporary gains are shown: attack as +n and speed as -n seconds.
        string gainAtk = SkillTempAtk > 0 ? "+" + Manager.instace.NumShow(SkillTempAtk.ToString()) : string.Empty;
        string gainAspd = SkillTempAspd > 0 ? "-" + SkillTempAspd.ToString("0.###") : string.Empty;
        soldierPanel.UpdateShowSoldierUI(gainAtk, gainAspd, Manager.instace.baseLanguage[46].Replace("[value]", TotalCritProb.ToString("0.#")));
    }

    // Star n is reached at level (n + 1) * 40. Its reward, attack or speed by the upgrade that reached it, is set then;
    // "-1" means not yet set.
    private double StarReward(bool isAtk)
    {
        // A star saves both kinds, with 0 for the kind it did not pay, so 0 and the unset -1 both
        // add nothing.
        double sum = 0;
        for (int i = 0; i < starCount; i++)
        {
            double value = isAtk ? double.Parse(GetString(key + "_starAtk_" + i, "-1")) : GetFloat(key + "_starAspd_" + i, -1);
            if (value > 0)
                sum += value;
        }
        return sum;
    }

    public void UpStarReward(Text atkText, Text aspdText, bool isAtk)
    {
        // Each star pays ten times the next level's gain. For example, a NextLvAtkGain of 5 gives
        // 50 attack.
        long atkReward = NextLvAtkGain * 10;
        float aspdReward = NextLvAspdGain * 10;
        // For example, level 95 has reached 2 stars; from level 200 the count stays at 5.
        int reached = Mathf.Min(soldier.lv / starGap, starCount);
        for (int i = 0; i < reached; i++)
        {
            // A star that already holds a reward is skipped, so each star pays once, in the kind
            // chosen on the call that first finds it reached.
            if (GetString(key + "_starAtk_" + i, "-1") != "-1")
                continue;
            SetString(key + "_starAtk_" + i, isAtk ? atkReward.ToString() : "0");
            SetFloat(key + "_starAspd_" + i, isAtk ? 0 : aspdReward);
        }
        // With all five stars there is nothing left to preview, so both texts are cleared.
        if (reached == starCount)
        {
            atkText.text = aspdText.text = string.Empty;
            return;
        }
        atkText.text = Manager.instace.baseLanguage[42].Replace("[value]", Manager.instace.NumShow(atkReward.ToString()));
        aspdText.text = Manager.instace.baseLanguage[43].Replace("[value]", aspdReward.ToString("0.###"));
    }

    public void StarShow(GameObject[] stars, Slider slider, Text text)
    {
        int reached = Mathf.Min(soldier.lv / starGap, starCount);
        for (int i = 0; i < stars.Length; i++)
            stars[i].SetActive(i < reached);
        // For example, at level 95 the slider shows 95 % 40 / 40 = 0.375 and the text reads
        // "95/120".
        slider.value = reached == starCount ? 1 : (float)(soldier.lv % starGap) / starGap;
        text.text = reached == starCount ? soldier.lv.ToString() : soldier.lv + "/" + (reached + 1) * starGap;
    }
}
