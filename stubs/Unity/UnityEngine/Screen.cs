// Stands in for UnityEngine.Screen.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed here; Unity reports the device's actual screen size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout;
    }
}
