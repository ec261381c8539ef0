// Stands in for the game's Android activity with the Lorbetra ad SDK.
using UnityStub;

namespace UnityEngine
{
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
            bool enabled = Enabled(pos);
            if (enabled)
                Debug.Log("ad " + pos + " shown");
            if (pos == "Banner")
                return;
            string result = pos + (enabled && !Host.AdsSkip ? "|0" : "|1");
            Engine.Schedule(Host.AdSeconds, () => Engine.FindActive(go => go.name == objName)?.SendMessage(method, result));
        }
    }
}
