// Stands in for UnityEngine.AudioSource.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double playedAt = double.MinValue;

        public bool isPlaying => clip != null && Engine.time < playedAt + clip.length;

        public void Play()
        {
            playedAt = Engine.time;
            // Null clip throws; Unity plays nothing.
            Debug.Log("music " + clip.name);
        }
    }
}
