// Stands in for UnityEngine.Sprite.
namespace UnityEngine
{
    // A blank placeholder: the picture is never decoded.
    public class Sprite : Object
    {
    }
}
