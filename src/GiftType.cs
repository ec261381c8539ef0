/*
 * Shows and spends talent points for one row of talents, whose kind (attack, speed or crystal)
 * GiftPanel passes through GetComponent. A press takes one point from giftPanel.Gift, counts it in
 * GiftUse and raises a saved value. It then refreshes whatever reads that value: the crystal
 * panel's rates for crystal talents, or every battle unit's texts for attack and speed. ShowLevel
 * turns the saved value back into a level and an effect text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of six talents on the gift panel: attack or speed per race 0–5, or output per crystal
/// 0–5. Each talent point raises one talent by one step.
/// </summary>
public class GiftType : MonoBehaviour
{
    public enum Type
    {
        Atk,
        Aspd,
        Crystal
    }

    /// <summary>
    /// Same order and spelling as CrystalPanel's giftKeys, so index i names the same crystal in
    /// both.
    /// </summary>
    private static readonly string[] crystalKeys = { "Power", "Spirit", "Reality", "Soul", "Time", "Space" };

    private GiftPanel giftPanel;
    private Type type;
    private Text[] texts;

    /// <summary>
    /// Called on every OnEnable of the gift panel. The talents are found and their buttons wired
    /// only on the first call.
    /// </summary>
    public void GetComponent(GiftPanel giftPanel, Type type)
    {
        this.giftPanel = giftPanel;
        this.type = type;
        // texts also serves as the first-call flag. Listeners are added only once, so re-enabling
        // the panel does not make one press raise a talent twice.
        if (texts == null)
        {
            texts = new Text[6];
            for (int i = 0; i < 6; i++)
            {
                // A copy of i, so each button's lambda passes its own index rather than the shared
                // loop variable.
                int index = i;
                Transform gift = transform.Find("gift_" + i);
                texts[i] = gift.Find("text").GetComponent<Text>();
                gift.Find("btn").GetComponent<Button>().onClick.AddListener(() => Raise(index));
            }
        }
        for (int i = 0; i < 6; i++)
            ShowLevel(i);
    }

    /// <summary>
    /// Public entry points for each index. Each does the same as the listener wired in
    /// GetComponent.
    /// </summary>
    public void OnBtn_0_Click() { Raise(0); }
    public void OnBtn_1_Click() { Raise(1); }
    public void OnBtn_2_Click() { Raise(2); }
    public void OnBtn_3_Click() { Raise(3); }
    public void OnBtn_4_Click() { Raise(4); }
    public void OnBtn_5_Click() { Raise(5); }

    private void Raise(int i)
    {
        // With no point left, the point count is pulsed and nothing is saved.
        if (giftPanel.Gift <= 0)
        {
            Manager.instace.ScaleTween(giftPanel.giftText.transform, 1.2f);
            return;
        }
        giftPanel.Gift -= 1;
        giftPanel.GiftUse += 1;
        if (type == Type.Crystal)
        {
            string percentKey = crystalKeys[i].ToLower() + "GiftPercent";
            // A crystal talent saves both a point count and +5 percent. CrystalPanel.GetInfo adds
            // the count to the level and applies the percent.
            PlayerPrefs.SetInt("gift" + crystalKeys[i], PlayerPrefs.GetInt("gift" + crystalKeys[i]) + 1);
            PlayerPrefs.SetFloat(percentKey, PlayerPrefs.GetFloat(percentKey) + 5);
            Manager.instace.crystalPanel.GetInfo();
        }
        else
        {
            if (type == Type.Atk)
                PlayerPrefs.SetFloat("giftAtkPercent_" + i, PlayerPrefs.GetFloat("giftAtkPercent_" + i) + 5);
            else
                PlayerPrefs.SetFloat("giftAspd_" + i, PlayerPrefs.GetFloat("giftAspd_" + i) + 0.01f);
            // Every unit is refreshed, since only the units of race i change, and their shown
            // attack and interval read these keys.
            foreach (SoldierInfoItem item in Manager.instace.soldierInfoItemList)
                item.UpdateShow();
        }
        ShowLevel(i);
    }

    // Level = saved value / step, rounded since the speed step sums up in float.
    private void ShowLevel(int i)
    {
        string[] language = Manager.instace.baseLanguage;
        string name;
        int level;
        string effect;
        if (type == Type.Atk)
        {
            name = Manager.instace.RaceShowSwitch((Race)i);
            // For example, three presses may leave 15 in the float; 15 / 5 rounds to level 3, and
            // the effect shows 15 percent.
            level = (int)System.Math.Round(PlayerPrefs.GetFloat("giftAtkPercent_" + i) / 5);
            effect = language[24].Replace("[value]", (level * 5).ToString());
        }
        else if (type == Type.Aspd)
        {
            name = Manager.instace.RaceShowSwitch((Race)i);
            level = (int)System.Math.Round(PlayerPrefs.GetFloat("giftAspd_" + i) / 0.01f);
            // level / 100.0 gives seconds, so level 3 shows 0.03.
            effect = language[25].Replace("[value]", (level / 100.0).ToString());
        }
        else
        {
            name = language[36 + i];
            // The crystal level is the saved integer count itself, so no rounding is needed.
            level = PlayerPrefs.GetInt("gift" + crystalKeys[i]);
            effect = language[26].Replace("[level]", level.ToString()).Replace("[value]", (level * 5).ToString());
        }
        texts[i].text = name + " " + language[49] + level + "\n" + effect;
    }
}
