// Stands in for the Android bridge (AndroidJavaClass/Object) and the game's activity with the Lorbetra ad SDK; also the UM analytics component.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStub;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) => Run(methodName, args);

        public T Call<T>(string methodName, params object[] args) => (T)Run(methodName, args);

        internal virtual object Run(string methodName, object[] args) => throw new Exception("AndroidJavaObject: no method " + methodName);

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly LorbetraActivity activity = new LorbetraActivity();

        public AndroidJavaClass(string className)
        {
        }

        // Only com.unity3d.player.UnityPlayer.currentActivity is asked for.
        public T GetStatic<T>(string fieldName) => (T)(object)activity;
    }

    // The game's activity: which placements are enabled, how long an ad plays and whether it is skipped come from Host.
    internal sealed class LorbetraActivity : AndroidJavaObject
    {
        internal override object Run(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "unityIsEnabledAd":
                    return Enabled((string)args[0]);
                case "unityShowAd":
                    ShowAd((string)args[0], (string)args[1], (string)args[2]);
                    return null;
                case "unityLogEvent":
                    Debug.Log("event " + args[0] + " " + args[1]);
                    return null;
                case "unityLogEventMap":
                    return new JavaMap();
            }
            return base.Run(methodName, args);
        }

        static bool Enabled(string pos) => Host.Network && !Host.AdsDisabled.Contains(pos);

        // After the ad, answers "pos|0" (watched) or "pos|1" (skipped or not available) as UnitySendMessage does.
        static void ShowAd(string pos, string objName, string method)
        {
            Debug.Log("ad " + pos + " shown");
            if (pos == "Banner")
                return;
            string result = pos + (Enabled(pos) && !Host.AdsSkip ? "|0" : "|1");
            Engine.Schedule(Host.AdSeconds, () => Engine.FindActive(go => go.name == objName)?.SendMessage(method, result));
        }
    }

    internal sealed class JavaMap : AndroidJavaObject
    {
        readonly Dictionary<string, string> map = new Dictionary<string, string>();

        internal override object Run(string methodName, object[] args)
        {
            if (methodName != "put")
                return base.Run(methodName, args);
            map[(string)args[0]] = (string)args[1];
            return null;
        }

        public override string ToString() => string.Join(", ", map);
    }
}

// The UM analytics SDK component: outside code, nothing to do here.
public class UM : MonoBehaviour
{
}
