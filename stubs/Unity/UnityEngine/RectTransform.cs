// Stands in for UnityEngine.RectTransform.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        // Anchors are not modelled: the anchored position is the local position's x and y.
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
