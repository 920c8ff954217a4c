// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events), which can't run here:
// only the members that src/ and the host example call.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        float current;
        /// <summary>
        /// Changing minValue or maxValue here never re-clamps value, and nothing ever moves
        /// fillRect, whereas Unity's Slider re-clamps in those setters and updates its fill.
        /// </summary>
        public float minValue, maxValue = 1f;
        public RectTransform fillRect;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        // Kept within minValue..maxValue; a change raises onValueChanged.
        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}
