/*
 * Connects the game's ad positions to LorbetraSdkUtil and routes rewards back to the panels. Start
 * shows the banner when its position is enabled and opens the offline-earnings panel if the
 * offline position is enabled. BackGame repeats that offline check later. ShowAds hands CreateAd a
 * callback, and a rewarded reply uses the position string to pick the panel method that grants the
 * reward.
 */
using UnityEngine;

public class LorbetraAds : MonoBehaviour
{
    public const string banner = "Banner";
    public const string offline = "OfflineProfit";
    public const string gem = "ShopDiamond";
    public const string mxb = "ShopLucky";
    public const string freeSlots = "ShopLuckyBandit";
    public const string freeTurntable = "ShopLuckyWheel";
    public const string freeFruit = "ShopLuckyFruit";
    public const string heroBorn = "HeroBorn";
    public const string bossDeath = "MonsterDie";
    OutlinePanel outlinePanel;
    /// <summary>
    /// Start opens the offline panel only while this is false.
    /// </summary>
    public bool adsLoadSuccess;

    void Start()
    {
        outlinePanel = Manager.instace.transform.Find("outlinePanel").GetComponent<OutlinePanel>();

        if (CouldShowAds(banner))
        {
            ShowAds(banner);
        }

        // Activating the panel first runs its OnEnable, which zeroes the earnings totals and sets
        // the texts before AdLoadSucceed fills them in.
        if (!adsLoadSuccess && CouldShowAds(offline))
        {
            if (!outlinePanel.gameObject.activeSelf)
            {
                outlinePanel.gameObject.SetActive(true);
            }
            outlinePanel.AdLoadSucceed();
            adsLoadSuccess = true;
        }

        Manager.instace.gemPanel.SetAdsState();
    }

    public bool CouldShowAds(string pos)
    {
        return LorbetraSdkUtil.GetInstance().IsEnabledAd(pos);
    }

    public void ShowAds(string pos)
    {
        // isReward is true when the SDK reply carries result 0 or no result. Any other reply,
        // including the one a failed CreateAd sends, returns early with nothing granted. Positions
        // without a case, such as the banner, get no reward.
        LorbetraSdkUtil.GetInstance().CreateAd(pos, isReward =>
        {
            if (!isReward)
            {
                return;
            }
            switch (pos)
            {
                case offline:
                    Manager.instace.transform.Find("outlinePanel").GetComponent<OutlinePanel>().AdsReward();
                    break;
                case gem:
                    Manager.instace.gemPanel.AdsGemReward();
                    break;
                case mxb:
                    Manager.instace.gemPanel.MxbAdsReward();
                    break;
                case freeSlots:
                    Manager.instace.gemPanel.FreeSlotReward();
                    break;
                case freeTurntable:
                    Manager.instace.gemPanel.FreeTurntableReward();
                    break;
                case freeFruit:
                    Manager.instace.gemPanel.FreeFruitReward();
                    break;
                default:
                    break;
            }
        });
    }

    public void BackGame()
    {
        // The Unity bool check covers a call before Start has cached the panel, or after the
        // cached panel was destroyed.
        if (!outlinePanel)
        {
            outlinePanel = Manager.instace.transform.Find("outlinePanel").GetComponent<OutlinePanel>();
        }
        if (CouldShowAds(offline))
        {
            outlinePanel.AdLoadSucceed();
        }
    }
}
