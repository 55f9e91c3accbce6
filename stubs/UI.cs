// Stand-in for Unity's UI package (UnityEngine.UI): Slider, Image, CanvasScaler.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        [SerializeField] private float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Kept between 0 and 1; a new value invokes onValueChanged.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                value = Mathf.Clamp01(value);
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Image : Behaviour { }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }
}
