// Stands in for UnityEngine.UI.Graphic: a stored colour, no drawing.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);

        public RectTransform rectTransform => (RectTransform)transform;
    }
}
