/*
 * Builds the shop list from Manager's unit tables and shows one unit's picture, race, price,
 * unlock condition and owned state in the detail area. Awake creates one SoldierItem for each
 * entry of soldierBaseValue, so a row's place in soldierItemList equals the unit id, and then
 * selects unit 0; Start hides the panel afterwards. SetItemInfo records the chosen id, which
 * OnBuyClick later buys. A purchase checks ownership, then the currency (gold for currencyType 0,
 * otherwise the condition unit and gems), deducts the price, seeds the unit's saved keys and sends
 * the unit to battle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop: a row per unit (index = id) and a detail area for the chosen one, with its buy button.
/// </summary>
public class BuyPanel : MonoBehaviour
{
    public List<SoldierItem> soldierItemList = new List<SoldierItem>();
    public Sprite selectedSprite;
    private Sprite unselectedSprite;

    private Image soldierImage;
    private Text nameText;
    private Text raceText;
    private Text priceText;
    private Text conditionText;
    private Text buyBtnText;

    // The unit shown in the detail area, which the buy button buys.
    private int id;

    /// <summary>
    /// Runs when Manager.Start first shows the panel, after Manager has loaded the unit tables.
    /// </summary>
    private void Awake()
    {
        // Loaded here, so any sprite assigned to selectedSprite beforehand is replaced.
        selectedSprite = Resources.Load("Texture/selected", typeof(Sprite)) as Sprite;
        unselectedSprite = Resources.Load("Texture/unselected", typeof(Sprite)) as Sprite;

        Transform info = transform.Find("bg/info");
        soldierImage = info.Find("soldierImage").GetComponent<Image>();
        nameText = info.Find("nameText").GetComponent<Text>();
        raceText = info.Find("raceText").GetComponent<Text>();
        priceText = info.Find("priceText").GetComponent<Text>();
        conditionText = info.Find("conditionText").GetComponent<Text>();
        Button buyBtn = info.Find("buyBtn").GetComponent<Button>();
        buyBtnText = buyBtn.transform.Find("Text").GetComponent<Text>();
        buyBtn.onClick.AddListener(OnBuyClick);

        GameObject prefab = Resources.Load("Prefab/soldierItem", typeof(GameObject)) as GameObject;
        Transform content = transform.Find("bg/scroll/content");
        // Rows are added in id order, which SetItemInfo and OnBuyClick rely on when they index
        // soldierItemList by id.
        for (int i = 0; i < Manager.instace.soldierBaseValue.Length; i++)
        {
            SoldierItem item = Instantiate(prefab, content).GetComponent<SoldierItem>();
            item.SetInfo(this, i, Manager.instace.soldierName[i], Manager.instace.spriteArray_soldier[i] as Sprite);
            item.redPoint.SetActive(false);
            soldierItemList.Add(item);
        }
        SetItemInfo(0);
        // SetItemInfo only turns the other rows to unselected and leaves the chosen row as it is,
        // so row 0's highlight is set here.
        soldierItemList[0].bg.sprite = selectedSprite;
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    public void SetItemInfo(int id)
    {
        this.id = id;
        Manager.BaseValue_soldier value = Manager.instace.soldierBaseValue[id];
        soldierImage.sprite = Manager.instace.spriteArray_soldier[id] as Sprite;
        soldierImage.SetNativeSize();
        nameText.text = Manager.instace.soldierName[id];
        raceText.text = Manager.instace.RaceShowSwitch(value.race);
        priceText.text = Manager.instace.baseLanguage[value.currencyType == 0 ? 27 : 35].Replace("[value]", Manager.instace.NumShow(value.buyPrice.ToString()));
        // Gold units show no condition. For gem units, value.condition is another unit's id, and
        // that unit's name fills [name].
        conditionText.text = value.currencyType == 0 ? string.Empty : Manager.instace.baseLanguage[20].Replace("[name]", Manager.instace.soldierName[value.condition]);
        buyBtnText.text = Manager.instace.baseLanguage[PlayerPrefs.GetInt("soldier_" + id) == 1 ? 19 : 18];
        foreach (SoldierItem item in soldierItemList)
        {
            if (item.id != id)
                item.bg.sprite = unselectedSprite;
        }
    }

    private void OnBuyClick()
    {
        string key = "soldier_" + id;
        // An owned unit is never charged again or added to battle a second time.
        if (PlayerPrefs.GetInt(key) == 1)
            return;
        Manager.BaseValue_soldier value = Manager.instace.soldierBaseValue[id];
        if (value.currencyType == 0)
        {
            // On a shortfall the matching counter text is pulsed and the method returns. Every
            // check comes before any deduction, so a refused purchase leaves both currencies
            // unchanged.
            if (Manager.instace.Gold < value.buyPrice)
            {
                Manager.instace.ScaleTween(Manager.instace.goldText.transform, 1.2f);
                return;
            }
            Manager.instace.Gold -= value.buyPrice;
        }
        else
        {
            // Gem units also need the unit named by their condition.
            if (PlayerPrefs.GetInt("soldier_" + value.condition) != 1)
            {
                Manager.instace.ScaleTween(conditionText.transform, 1.2f);
                return;
            }
            if (Manager.instace.Gem < value.buyPrice)
            {
                Manager.instace.ScaleTween(Manager.instace.gemText.transform, 1.2f);
                return;
            }
            Manager.instace.Gem -= value.buyPrice;
        }
        // The unit's keys are seeded as DataSet seeds unit 0.
        PlayerPrefs.SetInt(key, 1);
        // These are the values SoldierInfoItem.SetSoldierInfo loads: zero levels, zero skill
        // bonuses and no crit. The -1 for star 0 is what StarReward and UpStarReward treat as not
        // yet set.
        PlayerPrefs.SetInt(key + "_aspdLv", 0);
        PlayerPrefs.SetInt(key + "_atkLv", 0);
        PlayerPrefs.SetString(key + "_atk", "0");
        PlayerPrefs.SetFloat(key + "_aspd", 0);
        PlayerPrefs.SetFloat(key + "_critProb", 0);
        PlayerPrefs.SetString(key + "_starAtk_0", "-1");
        PlayerPrefs.SetFloat(key + "_starAspd_0", -1);
        // Runs after the keys are written, because SoldierInfoItem.SetSoldierInfo reads the unit's
        // levels and bonuses from them.
        Manager.instace.InsBattleSoldider(id);
        // Refreshes the detail area, so the button now shows the owned label.
        SetItemInfo(id);
        soldierItemList[id].redPoint.SetActive(false);
    }
}
