/*
 * Popup that sells a random extra skill for a soldier at a fixed gem price. SetInfo fills the
 * texts and scales the panel in. Confirming charges the gems and picks a weighted random skill
 * other than the soldier's own two. It then saves the skill under a per-soldier PlayerPrefs key,
 * puts it in the third slot and refreshes the parent SoldierPanel. Closing plays the open tween
 * backwards and hides the panel after 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OpenSkillPanel : MonoBehaviour
{
    Image soldierImage;
    Text desText;
    Text expendText;
    Text confirmText;
    Text cancelText;
    Button confirmBtn;
    Button cancelBtn;
    int price = 100;
    SoldierInfoItem soldierInfoItem;
    Tweener tweener;

    /// <summary>
    /// Caches child references and wires the buttons. SetInfo calls this once, on first use, while
    /// soldierImage is still null.
    /// </summary>
    void GetComponent()
    {
        soldierImage = transform.Find("soldierImage").GetComponent<Image>();
        desText = transform.Find("desText").GetComponent<Text>();
        expendText = transform.Find("expendText").GetComponent<Text>();
        confirmBtn = transform.Find("confirmBtn").GetComponent<Button>();
        cancelBtn = transform.Find("cancelBtn").GetComponent<Button>();
        confirmText = confirmBtn.transform.Find("Text").GetComponent<Text>();
        cancelText = cancelBtn.transform.Find("Text").GetComponent<Text>();
        confirmBtn.onClick.AddListener(OnConfirmClick);
        cancelBtn.onClick.AddListener(OnCancelClick);
    }

    public void SetInfo(SoldierInfoItem soldierInfoItem)
    {
        if (soldierImage == null)
        {
            GetComponent();
        }

        this.soldierInfoItem = soldierInfoItem;
        soldierImage.sprite = Manager.instace.spriteArray_soldier[soldierInfoItem.soldier.id] as Sprite;
        soldierImage.SetNativeSize();

        // The key exists once a skill has been bought for this soldier, and that selects the
        // alternate description.
        if (!PlayerPrefs.HasKey("soldier_" + soldierInfoItem.soldier.id + "_openSkill"))
        {
            desText.text = Manager.instace.baseLanguage[14].Replace("[name]", Manager.instace.soldierName[soldierInfoItem.soldier.id]);
        }
        else
        {
            desText.text = Manager.instace.baseLanguage[64];
        }

        expendText.text = Manager.instace.baseLanguage[15].Replace("[value]", price.ToString());
        confirmText.text = Manager.instace.baseLanguage[16];
        cancelText.text = Manager.instace.baseLanguage[17];
        transform.localScale = Vector3.zero;
        gameObject.SetActive(true);
        // Any running tween on the transform is killed first. The new tween is kept alive after it
        // finishes so OnCancelClick can replay it backwards.
        transform.DOKill();
        tweener = transform.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.InQuad).SetAutoKill(false);
    }

    void OnConfirmClick()
    {
        // With too few gems, the gem counter is pulsed and nothing is charged.
        if (Manager.instace.Gem < price)
        {
            Manager.instace.ScaleTween(Manager.instace.gemText.transform, 1.5f);
            return;
        }

        Manager.instace.Gem -= price;

        int skillID = -1;

        // Rerolls while the pick is one of the soldier's own skills, ids id*2 and id*2+1. For
        // soldier 3 that rejects 6 and 7.
        do
        {
            // Weighted pick over cumulative prob values, with randNum in 1..999. Example: probs
            // 300 and 700 with randNum 450 reach 1000 at index 1. If the sum never passes randNum,
            // skillID stays -1.
            int randNum = Random.Range(1, 1000);
            int sum = 0;

            for (int i = 0; i < Manager.instace.skillDes.Length; i++)
            {
                if (sum <= randNum)
                {
                    sum += Manager.instace.skillDes[i].prob;
                    if (sum > randNum)
                    {
                        skillID = i;
                        break;
                    }
                }
            }
        } while (skillID == soldierInfoItem.soldier.id * 2 || skillID == soldierInfoItem.soldier.id * 2 + 1);

        PlayerPrefs.SetInt("soldier_" + soldierInfoItem.soldier.id + "_openSkill", skillID);
        // Index 2 holds the bought skill. With three entries the old one is replaced; with fewer,
        // the new one is appended.
        if (soldierInfoItem.skillIDList.Count == 3)
        {
            soldierInfoItem.skillIDList.RemoveAt(2);
        }
        soldierInfoItem.skillIDList.Add(skillID);
        // Relies on this panel being a child of the SoldierPanel's object.
        transform.parent.GetComponent<SoldierPanel>().UpdateSkill_2();
        OnCancelClick();
        soldierInfoItem.allSkill.InitCall();
    }

    void OnCancelClick()
    {
        tweener.PlayBackwards();
        StartCoroutine(ClosePanel());
    }

    IEnumerator ClosePanel()
    {
        // The wait matches the 0.3-second scale tween, so the panel hides only after it has
        // shrunk.
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }
}
