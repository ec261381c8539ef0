// Stands in for UnityEngine.UI.Image.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
        }
    }
}
