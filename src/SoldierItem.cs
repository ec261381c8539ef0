/*
 * Fills one soldier entry in a buy list with a name and sprite, and when clicked tells the shared
 * buy panel which id was picked and shows this entry's background as selected.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SoldierItem : MonoBehaviour
{
    public Image bg;
    private Image soldierImage;
    private Text nameText;
    private Button btn;
    public int id;
    private Soldier soldier;

    public GameObject redPoint;
    public void SetInfo(BuyPanel buyPanel,int id, string soldierName, Sprite sprite)
    {
        // Child lookups and the click listener run only while bg is unset, so calling SetInfo
        // again on the same entry does not add a second listener.
        if (bg == null)
        {
            bg = transform.Find("bg").GetComponent<Image>();
            soldierImage = transform.Find("soldierImage").GetComponent<Image>();
            nameText = transform.Find("nameText").GetComponent<Text>();
            btn = GetComponent<Button>();
            btn.onClick.AddListener(OnBtnClick);
            redPoint = transform.Find("redPoint").gameObject;
        }
        this.id = id;
        nameText.text = soldierName;
        soldierImage.sprite = sprite;
        soldierImage.SetNativeSize();
    }

    private void OnBtnClick()
    {
        Manager.instace.buyPanel.SetItemInfo(id);
        bg.sprite = Manager.instace.buyPanel.selectedSprite;
    }
}
