// Stands in for UnityEngine.Camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}
