// Stands in for UnityEngine.AndroidJavaClass: hands out the game's activity.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly LorbetraActivity activity = new LorbetraActivity();

        public AndroidJavaClass(string className)
        {
        }

        // Only com.unity3d.player.UnityPlayer.currentActivity is asked for.
        public T GetStatic<T>(string fieldName) => (T)(object)activity;
    }
}
