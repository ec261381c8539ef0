/*
 * Wraps calls into the current Android activity for ads and analytics events, and receives ad
 * results back as a string. One instance lives on a persistent GameObject named CALLBACK_OBJ,
 * created on first use. CreateAd stores a callback per position, then asks the activity to show
 * the ad, naming this object and OnAdCallback as the reply target. Each native call catches and
 * logs its own exceptions.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class LorbetraSdkUtil : MonoBehaviour
{
    public const string CALLBACK_OBJ = "LorbetraSdkUtil";
    private static LorbetraSdkUtil instance;
    /// <summary>
    /// Holds one callback per ad position. A newer CreateAd for the same position replaces the
    /// older one. Entries are never removed, so a repeated reply for a position calls its callback
    /// again.
    /// </summary>
    private Dictionary<string, Action<bool>> callbackMap = new Dictionary<string, Action<bool>>();

    public static LorbetraSdkUtil GetInstance()
    {
        if (instance == null)
        {
            // AddComponent runs Awake at once, which assigns instance, so the return below sees
            // the new component.
            new GameObject(CALLBACK_OBJ).AddComponent<LorbetraSdkUtil>();
        }
        return instance;
    }

    void Awake()
    {
        // Kept across scene loads so the object named CALLBACK_OBJ can keep receiving replies
        // after a scene change.
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// The reply is a position, then '|' and a result code. Result 0, or no code at all, means
    /// rewarded: ShopDiamond|0 and ShopDiamond give true, while ShopDiamond|1 gives false. Unknown
    /// positions and null callbacks are ignored.
    /// </summary>
    public void OnAdCallback(string positionAdResult)
    {
        string[] ss = positionAdResult.Split('|');
        string adPositionName = ss[0];
        string result = ss.Length > 1 ? ss[1] : "0";
        if (callbackMap.ContainsKey(adPositionName) && callbackMap[adPositionName] != null)
        {
            callbackMap[adPositionName](result == "0");
        }
    }

    public void CreateAd(string adPostionName, Action<bool> callback = null)
    {
        try
        {
            // Stored first so that the failure path below, and any later reply, can find it.
            callbackMap[adPostionName] = callback;
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                obj_Activity.Call("unityShowAd", adPostionName, CALLBACK_OBJ, "OnAdCallback");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Unity-ShowAD:" + e);
            // The caller hears of the failure as of an ad not watched.
            OnAdCallback(adPostionName + "|1");
        }
    }

    public bool IsEnabledAd(string adPostionName)
    {
        bool isEnabled = false;
        try
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                isEnabled = obj_Activity.Call<bool>("unityIsEnabledAd", adPostionName);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Unity-IsEnabledAd:" + e);
        }
        // A failed call is reported as disabled, because isEnabled keeps its false start value.
        return isEnabled;
    }

    public void LogEvent(string key, string value = "")
    {
        try
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                obj_Activity.Call("unityLogEvent", key, value);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Unity-LogEvent:" + e);
        }
    }

    public void LogEvent(string key, Dictionary<string, string> dic)
    {
        try
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                // The activity supplies the map object, which is filled entry by entry and handed
                // back with the key.
                AndroidJavaObject map = obj_Activity.Call<AndroidJavaObject>("unityLogEventMap");
                foreach (KeyValuePair<string, string> keyAndValue in dic)
                {
                    // put answers the old value, so it is called in the form that returns one.
                    map.Call<AndroidJavaObject>("put", keyAndValue.Key, keyAndValue.Value);
                }
                obj_Activity.Call("unityLogEvent", key, map);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Unity-LogEvent:" + e);
        }
    }
}
