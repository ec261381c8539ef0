// Stands in for the game's Unity scene: lays out what the scene holds besides what the scripts find themselves.
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder
{
    static readonly string[] hidden =
    {
        "operatePanel/giftPanel", "operatePanel/gemPanel", "operatePanel/gemPanel/mask",
        "operatePanel/gemPanel/mask/slots", "operatePanel/gemPanel/mask/turntable", "operatePanel/gemPanel/mask/fruit",
        "operatePanel/gemPanel/purchasingPanel", "operatePanel/gemPanel/bg/scroll/content/purchasingBtn",
        "operatePanel/setPanel", "operatePanel/buyPanel",
        "operatePanel/crystalPanel", "operatePanel/soldierPanel", "operatePanel/soldierPanel/openSkillPanel",
        "operatePanel/bottomBar/buyPanelBtn/redPoint", "outlinePanel", "outlineListPanel", "guidePanel",
        "exitPanel", "topBar/switchPanel", "bg/rain",
    };

    public static Manager Build()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        foreach (string path in hidden)
        {
            canvas.transform.Find(path).gameObject.SetActive(false);
        }
        Transform rain = canvas.transform.Find("bg/rain");
        for (int i = 0; i < 10; i++)
        {
            rain.Find("icon_" + i).gameObject.AddComponent<Image>();
        }
        foreach (string row in new[] { "atk", "aspd", "crystal" })
        {
            for (int i = 0; i < 6; i++)
            {
                canvas.transform.Find("operatePanel/giftPanel/scroll/content/" + row + "/gift_" + i + "/btn").gameObject.AddComponent<GiftBtnEvent>();
            }
        }

        GameObject sdk = new GameObject("SDK");
        sdk.tag = "SDK";
        sdk.AddComponent<UM>();
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();

        Manager manager = canvas.AddComponent<Manager>();
        canvas.SetActive(true);
        return manager;
    }
}
