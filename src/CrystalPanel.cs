/*
 * Keeps six crystal counts in PlayerPrefs as decimal strings under the names in keys, and
 * produces, upgrades and shows each of them by index. GetComponent must run before anything that
 * shows a count, because SetCrystal and GetInfo write to the Text arrays it fills. GetInfo then
 * sets each produceRate and produceTime from the saved levels and talents. ProduceCrystal uses
 * Time.deltaTime, so it expects one call per frame, and it adds produceRate crystals whenever a
 * crystal's timer passes its cycle. Upgrades are paid in the same crystal and raise the saved
 * level, which GetInfo turns into a higher rate.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The six crystals: their amounts, upgrade levels and timed output. Inside, index 0–5 is power,
/// spirit, reality, soul, time, space; the named members are thin views for the callers.
/// </summary>
public class CrystalPanel : MonoBehaviour
{
    // Index order of the crystal sprites, the rows and every array below.
    private static readonly string[] keys = { "power", "spirit", "reality", "soul", "time", "space" };
    /// <summary>
    /// Capitalised names that GiftType writes as "gift" + name. They are in the same order as keys.
    /// </summary>
    private static readonly string[] giftKeys = { "Power", "Spirit", "Reality", "Soul", "Time", "Space" };

    public Sprite[] crystalSprite = new Sprite[6];

    /// <summary>
    /// Crystals added per batch. Only GetInfo sets these, so they stay 0 until it runs.
    /// </summary>
    private int[] produceRate = new int[6];
    /// <summary>
    /// Seconds per batch, read from "&lt;key&gt;Time". With 0, the timer test passes on every call,
    /// so one batch comes each frame.
    /// </summary>
    private float[] produceTime = new float[6];
    private float[] timer = new float[6];

    private Text[] amountText = new Text[6];
    private Text[] outputText = new Text[6];
    private Text[] lvText = new Text[6];
    private Text[] costText = new Text[6];

    /// <summary>
    /// Every read parses PlayerPrefs and every write saves there and updates the row text; no count
    /// is cached.
    /// </summary>
    public long Power { get { return GetCrystal(0); } set { SetCrystal(0, value); } }
    public long Spirit { get { return GetCrystal(1); } set { SetCrystal(1, value); } }
    public long Reality { get { return GetCrystal(2); } set { SetCrystal(2, value); } }
    public long Soul { get { return GetCrystal(3); } set { SetCrystal(3, value); } }
    public long _Time { get { return GetCrystal(4); } set { SetCrystal(4, value); } }
    public long Space { get { return GetCrystal(5); } set { SetCrystal(5, value); } }

    public int Power_lv { get { return PlayerPrefs.GetInt("power_lv"); } }
    public int Spirit_lv { get { return PlayerPrefs.GetInt("spirit_lv"); } }
    public int Soul_lv { get { return PlayerPrefs.GetInt("soul_lv"); } }

    public int PowerProduceRate { get { return produceRate[0]; } }
    public int SpiritProduceRate { get { return produceRate[1]; } }
    public int RealityProduceRate { get { return produceRate[2]; } }
    public int SoulProduceRate { get { return produceRate[3]; } }
    public int TimeProduceRate { get { return produceRate[4]; } }
    public int SpaceProduceRate { get { return produceRate[5]; } }

    public float powerTime { get { return produceTime[0]; } }
    public float spiritTime { get { return produceTime[1]; } }
    public float realityTime { get { return produceTime[2]; } }
    public float soulTime { get { return produceTime[3]; } }
    public float timeTime { get { return produceTime[4]; } }
    public float spaceTime { get { return produceTime[5]; } }

    /// <summary>
    /// Called by Manager.Start while the panel is still hidden, so this is not done in Awake.
    /// </summary>
    public void GetComponent()
    {
        Transform content = transform.Find("bg/scroll/content");
        for (int i = 0; i < 6; i++)
        {
            // A copy of i for the lambda. A for-loop variable is shared by all closures, so
            // without the copy every button would pass 6.
            int index = i;
            Transform row = content.Find(keys[i]);
            crystalSprite[i] = Resources.Load("Texture/Crystal/" + keys[i], typeof(Sprite)) as Sprite;
            row.Find("nameText").GetComponent<Text>().text = Manager.instace.baseLanguage[36 + i];
            amountText[i] = row.Find("amountText").GetComponent<Text>();
            outputText[i] = row.Find("outputText").GetComponent<Text>();
            lvText[i] = row.Find("lvText").GetComponent<Text>();
            Button upBtn = row.Find("upBtn").GetComponent<Button>();
            costText[i] = upBtn.transform.Find("Text").GetComponent<Text>();
            upBtn.onClick.AddListener(() => OnUpClick(index));
        }
    }

    /// <summary>
    /// Reads levels, talents and cycle times from storage, recomputes the output rates and
    /// refreshes every row.
    /// </summary>
    public void GetInfo()
    {
        for (int i = 0; i < 6; i++)
        {
            int lv = PlayerPrefs.GetInt(keys[i] + "_lv");
            // The rate is (1 + level + talent points) × (1 + talent percent / 100), truncated. For
            // example, level 3, 2 points and 10 percent give 6 × 1.1 = 6.6, stored as 6.
            produceRate[i] = (int)((1 + lv + PlayerPrefs.GetInt("gift" + giftKeys[i])) * (1 + PlayerPrefs.GetFloat(keys[i] + "GiftPercent") / 100));
            produceTime[i] = PlayerPrefs.GetFloat(keys[i] + "Time");
            amountText[i].text = Manager.instace.NumShow(GetCrystal(i).ToString());
            outputText[i].text = Manager.instace.baseLanguage[21].Replace("[value]", produceRate[i].ToString()).Replace("[time]", produceTime[i].ToString());
            lvText[i].text = Manager.instace.baseLanguage[0] + lv;
            costText[i].text = Manager.instace.baseLanguage[22].Replace("[value]", Manager.instace.NumShow(UpCost(lv).ToString()));
        }
    }

    public void ProduceCrystal()
    {
        for (int i = 0; i < 6; i++)
        {
            timer[i] += Time.deltaTime;
            if (timer[i] >= produceTime[i])
            {
                // Subtracting the cycle instead of zeroing keeps the leftover time. Only one batch
                // is produced per call, even if the timer holds several cycles.
                timer[i] -= produceTime[i];
                Product(i);
            }
        }
    }

    public void ProductPower() { Product(0); }
    public void ProductSpirit() { Product(1); }
    public void ProductReality() { Product(2); }
    public void ProductSoul() { Product(3); }
    public void ProductTime() { Product(4); }
    public void ProductSpace() { Product(5); }

    private void Product(int i)
    {
        SetCrystal(i, GetCrystal(i) + produceRate[i]);
    }

    private long GetCrystal(int i)
    {
        // A missing key gives an empty string, which long.Parse rejects, so each crystal key needs
        // a saved number before it is read.
        return long.Parse(PlayerPrefs.GetString(keys[i]));
    }

    private void SetCrystal(int i, long value)
    {
        PlayerPrefs.SetString(keys[i], value.ToString());
        amountText[i].text = Manager.instace.NumShow(value.ToString());
    }

    // Paid in the same crystal: 10, 15, 22, 33 … for level 0, 1, 2, 3 …
    private long UpCost(int lv)
    {
        // The cast truncates, so level 4 costs 50 (from 50.625).
        return (long)(10 * System.Math.Pow(1.5, lv));
    }

    private void OnUpClick(int i)
    {
        int lv = PlayerPrefs.GetInt(keys[i] + "_lv");
        long cost = UpCost(lv);
        // When the stored count is short, the amount text is pulsed and neither the crystal nor
        // the level changes.
        if (GetCrystal(i) < cost)
        {
            Manager.instace.ScaleTween(amountText[i].transform, 1.2f);
            return;
        }
        SetCrystal(i, GetCrystal(i) - cost);
        PlayerPrefs.SetInt(keys[i] + "_lv", lv + 1);
        // Runs after the level is saved, so the new rate, level and next cost are shown at once.
        GetInfo();
    }
}
