// Stands in for UnityEngine.UI.Slider.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float _value;
        public float minValue;
        public float maxValue = 1;

        /// <summary>
        /// Unlike Unity, setting value fires no onValueChanged.
        /// </summary>
        public float value { get => _value; set => _value = Mathf.Clamp(value, minValue, maxValue); }
    }
}
