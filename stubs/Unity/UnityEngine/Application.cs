// Stands in for UnityEngine.Application.
using UnityStub;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ReachableViaCarrierDataNetwork value is absent.
    /// </summary>
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static NetworkReachability internetReachability => Host.Network ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }
}
