// Stands in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: stored values, no drawing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        float _value;
        public float minValue;
        public float maxValue = 1;

        public float value { get => _value; set => _value = Mathf.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void RemoveAllListeners() => calls.Clear();

        // A listener that throws is logged and the others still run.
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                Engine.Guard(() => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
