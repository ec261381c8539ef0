/*
 * One row of the offline damage list. SetInfo finds its child widgets on first use, then sets the
 * row color, sprite, name and formatted damage. It keeps the raw damage in a public field that
 * OutlineListPanel sorts on.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutlineGrid : MonoBehaviour
{
    Image bg;
    Image soldierImage;
    Text nameText;
    Text damageText;
    public long damage;

    public void SetInfo(Color bgColor, Sprite soldierSprite, string name, long damage)
    {
        if (bg == null)
        {
            bg = GetComponent<Image>();
            soldierImage = transform.Find("soldierImage").GetComponent<Image>();
            nameText = transform.Find("nameText").GetComponent<Text>();
            damageText = transform.Find("damageText").GetComponent<Text>();
        }

        bg.color = bgColor;
        soldierImage.sprite = soldierSprite;
        soldierImage.SetNativeSize();
        nameText.text = name;
        damageText.text = Manager.instace.NumShow(damage.ToString());
        this.damage = damage;
    }
}
