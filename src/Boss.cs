using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.PlayerPrefs;

/// <summary>
/// The boss on "bg". Its row in Manager.bossData (row 0 a header, row id + 1 for boss id) is
/// hp,name_c,name_e followed by one resistance a race. Damage dealt is paid as gold; when it falls the next boss of
/// the table comes.
/// </summary>
public class Boss : MonoBehaviour
{
    public string bossID;

    //各种族的抗性，伤害乘以(1 - 抗性)
    public List<float> resistanceValue = new List<float>();

    private long hp;
    public long Hp
    {
        get { return hp; }
        set
        {
            hp = value;
            hpText.text = Manager.instace.baseLanguage[23] + Manager.instace.NumShow(hp.ToString());
            if (hp <= 0)
                NextBoss();
        }
    }

    private Text hpText;
    private Text nameText;
    private Rain rain;
    private Sprite rainSprite;

    private void Awake()
    {
        hpText = transform.Find("hpText").GetComponent<Text>();
        nameText = transform.Find("nameText").GetComponent<Text>();
        rain = transform.Find("rain").GetComponent<Rain>();
        rainSprite = Resources.Load("Texture/coin", typeof(Sprite)) as Sprite;
    }

    // Runs after Manager.Awake has loaded the language, so the texts can be filled.
    private void Start()
    {
        bossID = GetString("boss");
        string[] row = SetBoss();
        Hp = long.Parse(GetString("boss_" + bossID, row[0]));
    }

    private string[] SetBoss()
    {
        string[] row = Manager.instace.bossData[int.Parse(bossID) + 1].Split(',');
        nameText.text = Manager.instace.languageType == Manager.LanguageType.Chinese ? row[1] : row[2];
        resistanceValue.Clear();
        for (int i = 3; i < row.Length; i++)
            resistanceValue.Add(float.Parse(row[i]));
        return row;
    }

    public float Resistance_DamageRate(Race race)
    {
        return 1 - resistanceValue[(int)race];
    }

    /// <summary>
    /// Skills pass damage with the resistance already applied; a plain attack gets it here.
    /// </summary>
    public void Damaged(long damage, SoldierInfoItem soldierInfoItem, bool isSkill)
    {
        if (!isSkill)
            damage = (long)(damage * Resistance_DamageRate(soldierInfoItem.soldier.race));
        soldierInfoItem.totalDamage += damage;
        Manager.instace.Gold += damage;
        Hp -= damage;
    }

    // The last boss of the table comes again once it falls.
    private void NextBoss()
    {
        int id = int.Parse(bossID);
        if (id + 2 < Manager.instace.bossData.Length)
            id++;
        bossID = id.ToString();
        SetString("boss", bossID);
        string[] row = SetBoss();
        Hp = long.Parse(row[0]);
        rain.SetImage(rainSprite);
    }
}
