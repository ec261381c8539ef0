/*
 * Shows a raid monster whose sprite, name and tap reward depend on its Type, and pays that reward
 * when it is tapped. SetInfo must be called first: it stores the type, wires the button to
 * OnClick, and schedules destruction after stayTime seconds, so a raid left alone vanishes with no
 * reward. OnClick adds to Manager's gold, gem, gift or Mxb counters, runs one crystal batch or
 * makes each battle unit attack once, then disables the button and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A raid monster that appears over the boss. Tapping it gives its type's effect once and removes it; left alone it
/// leaves after a while.
/// </summary>
public class BuffBoss : MonoBehaviour
{
    public enum Type
    {
        Gold,//十秒的全队伤害作为金币
        Gem,
        Crystal,//每种水晶产出一次
        Attack,//全队各攻击一次
        Gift,
        Mxb
    }

    //类型名在基础语句中的行
    private static readonly int[] nameLine = { 52, 53, 54, 55, 58, 60 };
    /// <summary>
    /// Seconds the raid stays on screen, and also the number of seconds of damage the Gold reward
    /// pays.
    /// </summary>
    private const float stayTime = 10;

    private Type type;

    // No caller passes true for flag; the raid is the same either way.
    public void SetInfo(Type type, bool flag)
    {
        this.type = type;
        GetComponent<Image>().sprite = Resources.Load("Texture/BuffBoss/" + (int)type, typeof(Sprite)) as Sprite;
        // nameLine is indexed by the enum value, so its six entries must follow the order of Type.
        transform.Find("Text").GetComponent<Text>().text = Manager.instace.baseLanguage[nameLine[(int)type]];
        GetComponent<Button>().onClick.AddListener(OnClick);
        Destroy(gameObject, stayTime);
    }

    private void OnClick()
    {
        switch (type)
        {
            case Type.Gold:
                long gold = 0;
                // Each unit adds its DPS times stayTime, truncated. For example, a unit at 50
                // damage a second adds 500 gold.
                for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
                    gold += (long)(Manager.instace.soldierInfoItemList[i].DPS * stayTime);
                Manager.instace.Gold += gold;
                break;
            case Type.Gem:
                // The Gem reward is a fixed 5.
                Manager.instace.Gem += 5;
                break;
            case Type.Crystal:
                Manager.instace.crystalPanel.ProductPower();
                Manager.instace.crystalPanel.ProductSpirit();
                Manager.instace.crystalPanel.ProductReality();
                Manager.instace.crystalPanel.ProductSoul();
                Manager.instace.crystalPanel.ProductTime();
                Manager.instace.crystalPanel.ProductSpace();
                break;
            case Type.Attack:
                // Each unit hits once with its TotalAtk; Attacking may double the hit on a crit,
                // and the boss then applies the race resistance.
                for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; i++)
                    Manager.instace.soldierInfoItemList[i].Attacking(Manager.instace.soldierInfoItemList[i].TotalAtk);
                break;
            case Type.Gift:
                Manager.instace.giftPanel.Gift += 1;
                break;
            case Type.Mxb:
                Manager.instace.gemPanel.Mxb += 1;
                break;
        }
        GetComponent<Button>().interactable = false;
        Destroy(gameObject);
    }
}
