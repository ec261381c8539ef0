/*
 * Offline-earnings popup. OnEnable zeroes the totals and animates a title. AdLoadSucceed, called
 * from LorbetraAds, or AdLoadFailed then computes earnings for the time since the saved timestamp,
 * fills the soldier list and shows the totals. Cancel applies boss damage and crystal gains at
 * once. The ad button hides the panel and requests the offline ad, and its reward calls AdsReward,
 * which applies the same totals plus gold equal to the damage.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OutlinePanel : MonoBehaviour
{
    Transform listBg;
    Transform title;
    Text titleText;
    Text desText;
    Text adsBtnText;
    Text cancelBtnText;
    Text goldText;
    Text powerText;
    Text spiritText;
    Text realityText;
    Text soulText;
    Text timeText;
    Text spaceText;
    Button adsBtn;
    Button cancelBtn;
    Button outlineListBtn;
    Image mark;

    /// <summary>
    /// Holds the totals from the last ShowOutlineEarnings and is zeroed in OnEnable. The values
    /// stay set after the panel is hidden, which lets AdsReward apply them when the ad reply comes
    /// back.
    /// </summary>
    long outlineDamage;
    long outlinePower;
    long outlineSpirit;
    long outlineReality;
    long outlineSoul;
    long outlineTime;
    long outlineSpace;

    void Awake()
    {
        listBg = transform.Find("listBg");
        title = transform.Find("title");
        mark = GetComponent<Image>();
        adsBtn = listBg.Find("adsBtn").GetComponent<Button>();
        cancelBtn = listBg.Find("cancelBtn").GetComponent<Button>();
        titleText = title.Find("Text").GetComponent<Text>();
        desText = listBg.Find("desText").GetComponent<Text>();
        adsBtnText = adsBtn.transform.Find("Text").GetComponent<Text>();
        cancelBtnText = cancelBtn.transform.Find("Text").GetComponent<Text>();
        goldText = listBg.Find("gold/Text").GetComponent<Text>();
        powerText = listBg.Find("power/Text").GetComponent<Text>();
        spiritText = listBg.Find("spirit/Text").GetComponent<Text>();
        realityText = listBg.Find("reality/Text").GetComponent<Text>();
        soulText = listBg.Find("soul/Text").GetComponent<Text>();
        timeText = listBg.Find("time/Text").GetComponent<Text>();
        spaceText = listBg.Find("space/Text").GetComponent<Text>();
        outlineListBtn = listBg.Find("outlineListBtn").GetComponent<Button>();

        adsBtn.onClick.AddListener(OnAdsClick);
        cancelBtn.onClick.AddListener(OnCancelClick);
        outlineListBtn.onClick.AddListener(OnOutlineListClick);
    }

    private void OnEnable()
    {
        outlineDamage = 0;
        outlinePower = 0;
        outlineSpirit = 0;
        outlineReality = 0;
        outlineSoul = 0;
        outlineTime = 0;
        outlineSpace = 0;
        // The list and the panel's own Image (mark) stay off until ShowOutlineEarnings turns them
        // on, so only the title shows at first.
        listBg.gameObject.SetActive(false);
        title.gameObject.SetActive(true);
        mark.enabled = false;

        // The chained assignment gives all four texts the same size: 50 for Chinese, 35 otherwise.
        if (Manager.instace.languageType == Manager.LanguageType.Chinese)
        {
            cancelBtnText.fontSize = titleText.fontSize = desText.fontSize = adsBtnText.fontSize = 50;
        }
        else
        {
            cancelBtnText.fontSize = titleText.fontSize = desText.fontSize = adsBtnText.fontSize = 35;
        }

        titleText.text = Manager.instace.baseLanguage[9];
        // The language strings hold a literal backslash-n, which is turned into real line breaks
        // here.
        desText.text = Manager.instace.baseLanguage[10].Replace("\\n", "\n");
        adsBtnText.text = Manager.instace.baseLanguage[11].Replace("\\n", "\n");
        TitleTween();
    }

    void OnAdsClick()
    {
        // Totals are not applied here. LorbetraAds calls AdsReward when the ad reply reports a
        // reward.
        Manager.instace.lorbetraAds.ShowAds(LorbetraAds.offline);
        gameObject.SetActive(false);
    }

    public void AdsReward()
    {
        // Gold gained equals the offline damage. OnCancelClick makes the same changes without this
        // gold line.
        Manager.instace.boss.Hp -= outlineDamage;
        Manager.instace.Gold += outlineDamage;
        Manager.instace.crystalPanel.Power += outlinePower;
        Manager.instace.crystalPanel.Spirit += outlineSpirit;
        Manager.instace.crystalPanel.Reality += outlineReality;
        Manager.instace.crystalPanel.Soul += outlineSoul;
        Manager.instace.crystalPanel._Time += outlineTime;
        Manager.instace.crystalPanel.Space += outlineSpace;
    }

    void OnCancelClick()
    {
        Manager.instace.boss.Hp -= outlineDamage;
        Manager.instace.crystalPanel.Power += outlinePower;
        Manager.instace.crystalPanel.Spirit += outlineSpirit;
        Manager.instace.crystalPanel.Reality += outlineReality;
        Manager.instace.crystalPanel.Soul += outlineSoul;
        Manager.instace.crystalPanel._Time += outlineTime;
        Manager.instace.crystalPanel.Space += outlineSpace;
        gameObject.SetActive(false);
    }

    void TitleTween()
    {
        RectTransform titleTextRect = titleText.GetComponent<RectTransform>();
        // Starts the text one screen width to the left. After the title image fades to half alpha
        // over 0.3 s, the text slides back to x 0 over 1 s, keeping its y.
        titleTextRect.anchoredPosition = new Vector2(-Screen.width, titleTextRect.anchoredPosition.y);
        title.GetComponent<Image>().DOFade(0.5f, 0.3f).onComplete = () => {
            titleTextRect.DOAnchorPos(new Vector2(0, titleTextRect.anchoredPosition.y), 1).SetEase(Ease.InQuad);
        };
    }

    public void AdLoadSucceed()
    {
        cancelBtnText.text = Manager.instace.baseLanguage[12];
        title.gameObject.SetActive(false);
        adsBtn.gameObject.SetActive(true);
        RectTransform adsBtnRect = adsBtn.GetComponent<RectTransform>();
        RectTransform cancelBtnRect = cancelBtn.GetComponent<RectTransform>();
        // Ad and cancel buttons sit side by side at x -200 and 200.
        adsBtnRect.anchoredPosition = new Vector2(-200, adsBtnRect.anchoredPosition.y);
        cancelBtnRect.anchoredPosition = new Vector2(200, cancelBtnRect.anchoredPosition.y);
        ShowOutlineEarnings();
    }

    /// <summary>
    /// Layout used when no offline ad is offered: the title text changes, the ad button hides and
    /// the cancel button is centred at x 0.
    /// </summary>
    public void AdLoadFailed()
    {
        cancelBtnText.text = Manager.instace.baseLanguage[12];
        titleText.text = Manager.instace.baseLanguage[13];
        adsBtn.gameObject.SetActive(false);
        RectTransform cancelBtnRect = cancelBtn.GetComponent<RectTransform>();
        cancelBtnRect.anchoredPosition = new Vector2(0, cancelBtnRect.anchoredPosition.y);
        ShowOutlineEarnings();
    }

    void ShowOutlineEarnings()
    {
        // Init prepares the list before this batch of rows is added below.
        Manager.instace.outlineListPanel.Init();
        // Seconds since the saved time, capped at 28800 (8 hours), and none if the clock was set
        // back. InitData stores "outlineTime" for a new save, so it is there at the first start.
        int offlineSeconds = System.Math.Max(0, (int)(System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString("outlineTime"))).TotalSeconds);
        if (offlineSeconds > 28800)
        {
            offlineSeconds = 28800;
        }

        for (int i = 0; i < Manager.instace.soldierInfoItemList.Count; ++i)
        {
            // Each soldier's damage is its DPS times the seconds, truncated to long; DPS 12.5 over
            // 3600 s gives 45000. The sum builds on the value zeroed in OnEnable, so a second call
            // without re-enabling adds onto the earlier total.
            long damage = (long)(Manager.instace.soldierInfoItemList[i].DPS * offlineSeconds);
            outlineDamage += damage;
            Manager.instace.outlineListPanel.SetList(Manager.instace.soldierInfoItemList[i].soldierImage.sprite, Manager.instace.soldierInfoItemList[i].soldier.name, damage);
        }

        // A negative sum means the long overflowed, so it is replaced by 9e18, just under
        // long.MaxValue.
        outlineDamage = outlineDamage < 0 ? 9000000000000000000 : outlineDamage;

        mark.enabled = true;
        listBg.gameObject.SetActive(true);
        goldText.text = Manager.instace.NumShow(outlineDamage.ToString());
        // Each crystal is its produce rate divided by its time field, times the seconds: rate 10,
        // time 5 and 100 s give 200. Each result is capped at 900000000000000 below.
        outlinePower = (long)(Manager.instace.crystalPanel.PowerProduceRate / Manager.instace.crystalPanel.powerTime * offlineSeconds);
        outlineSpirit = (long)(Manager.instace.crystalPanel.SpiritProduceRate / Manager.instace.crystalPanel.spiritTime * offlineSeconds);
        outlineReality = (long)(Manager.instace.crystalPanel.RealityProduceRate / Manager.instace.crystalPanel.realityTime * offlineSeconds);
        outlineSoul = (long)(Manager.instace.crystalPanel.SoulProduceRate / Manager.instace.crystalPanel.soulTime * offlineSeconds);
        outlineTime = (long)(Manager.instace.crystalPanel.TimeProduceRate / Manager.instace.crystalPanel.timeTime * offlineSeconds);
        outlineSpace = (long)(Manager.instace.crystalPanel.SpaceProduceRate / Manager.instace.crystalPanel.spaceTime * offlineSeconds);
        outlinePower = (outlinePower > 900000000000000) ? 900000000000000 : outlinePower;
        outlineSpirit = (outlineSpirit > 900000000000000) ? 900000000000000 : outlineSpirit;
        outlineReality = (outlineReality > 900000000000000) ? 900000000000000 : outlineReality;
        outlineSoul = (outlineSoul > 900000000000000) ? 900000000000000 : outlineSoul;
        outlineTime = (outlineTime > 900000000000000) ? 900000000000000 : outlineTime;
        outlineSpace = (outlineSpace > 900000000000000) ? 900000000000000 : outlineSpace;
        powerText.text = Manager.instace.NumShow(outlinePower.ToString());
        spiritText.text = Manager.instace.NumShow(outlineSpirit.ToString());
        realityText.text = Manager.instace.NumShow(outlineReality.ToString());
        soulText.text = Manager.instace.NumShow(outlineSoul.ToString());
        timeText.text = Manager.instace.NumShow(outlineTime.ToString());
        spaceText.text = Manager.instace.NumShow(outlineSpace.ToString());
    }

    void OnOutlineListClick()
    {
        Manager.instace.outlineListPanel.gameObject.SetActive(true);
    }
}
