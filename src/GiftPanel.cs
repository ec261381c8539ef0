/*
 * GiftBtnEvent adds press-and-hold repeat to a gift button: after 0.5 s held, it fires the
 * matching GiftType handler in bursts every 0.15 s. GiftPanel stores the gift and used-gift counts
 * in PlayerPrefs, shows them, and on enable passes itself to three GiftType rows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class GiftBtnEvent : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    private float delay = 0.5f;
    private float clickGap = 0.15f;
    private bool isDown;
    private float lastDownTime;
    private float timer;

    private int max = 200;

    private GiftType giftType;
    private UnityAction action;

    /// <summary>
    /// Picks the handler from the first digit, checked 0 through 4, found in the parent's name; any
    /// other name falls to button 5. The burst size is capped at transmigration + 1, so a
    /// transmigration of 9 gives 10 calls.
    /// </summary>
    private void Awake()
    {
        giftType = transform.parent.parent.GetComponent<GiftType>();
        string parentName = transform.parent.name;
        if(parentName.Contains("0"))
        {
            action = giftType.OnBtn_0_Click;
        }
        else if(parentName.Contains("1"))
        {
            action = giftType.OnBtn_1_Click;
        }
        else if(parentName.Contains("2"))
        {
            action = giftType.OnBtn_2_Click;
        }
        else if(parentName.Contains("3"))
        {
            action = giftType.OnBtn_3_Click;
        }
        else if(parentName.Contains("4"))
        {
            action = giftType.OnBtn_4_Click;
        }
        else
        {
            action = giftType.OnBtn_5_Click;
        }
        max = max > Manager.instace.transmigration + 1 ? Manager.instace.transmigration + 1 : max;
    }

    /// <summary>
    /// Repeating starts once the press has lasted longer than delay. Time then builds up in timer,
    /// and each time it passes clickGap a burst of max calls fires and timer resets.
    /// </summary>
    private void Update()
    {
        if(isDown)
        {
            if(Time.time - lastDownTime > delay)
            {
                timer += Time.deltaTime;
                if(timer > clickGap)
                {
                    timer = 0;
                    for(int i = 0;i < max;i++)
                    {
                        action.Invoke();
                    }
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        lastDownTime = Time.time;
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }
}
public class GiftPanel : MonoBehaviour
{
    public Text giftText;
        private Text giftUseText;
    /// <summary>
    /// Stored under the key "gift". The setter refreshes the label only once it has been found.
    /// </summary>
    public int Gift 
    { 
        get
        {
            return PlayerPrefs.GetInt("gift");
        }
        set
        {
            PlayerPrefs.SetInt("gift",value);
            if(giftText != null)
                giftText.text = Manager.instace.baseLanguage[44] + value;
        }
    }
    public int GiftUse
    {
        get 
        {
            return PlayerPrefs.GetInt("giftUse");
        }
        set 
        {
            PlayerPrefs.SetInt("giftUse",value);
            if(giftUseText != null)
                giftUseText.text = Manager.instace.baseLanguage[45] + value;
        }
    }
    
    private GiftType atkGiftType;
    private GiftType aspdGiftType;
    private GiftType crystalGiftType;

    /// <summary>
    /// Caches the labels and rows by path; OnEnable calls this lazily while giftText is still null.
    /// </summary>
    private void GetComponent()
    {
        giftText = transform.Find("giftPoint/giftText").GetComponent<Text>();
        giftUseText = transform.Find("giftPoint/giftUseText").GetComponent<Text>();
        atkGiftType = transform.Find("scroll/content/atk").GetComponent<GiftType>();
        aspdGiftType = transform.Find("scroll/content/aspd").GetComponent<GiftType>();
        crystalGiftType = transform.Find("scroll/content/crystal").GetComponent<GiftType>();
    }

    private void OnEnable()
    {
        if(giftText == null)
            GetComponent();
        giftText.text = Manager.instace.baseLanguage[44] + Gift;
        giftUseText.text = Manager.instace.baseLanguage[45] + GiftUse;
        // Each row receives this panel and its own type.
        atkGiftType.GetComponent(this,GiftType.Type.Atk);
        aspdGiftType.GetComponent(this,GiftType.Type.Aspd);
        crystalGiftType.GetComponent(this,GiftType.Type.Crystal);
    }
}
