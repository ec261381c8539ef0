// Stands in for UnityEngine.SceneManagement.SceneManager.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host lays the scene again at the end of the frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
            return new AsyncOperation();
        }
    }
}
