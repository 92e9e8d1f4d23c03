// Stand-in for the Unity engine's UI package (UnityEngine.UI): state only, nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        Color m_Color = Color.white;
        bool m_RaycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;

        /// <summary>Sizes the rect to the sprite's pixel size.</summary>
        public void SetNativeSize()
        {
            if (sprite != null) { rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        /// <summary>Invoked by Host.Click when the button is interactable.</summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float m_Value;

        /// <summary>Clamped to 0..1; a change invokes onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = System.Math.Clamp(value, 0f, 1f);
                if (v == m_Value) { return; }
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }
        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int m_Value;

        /// <summary>A value other than the current one is clamped to the options, stored and handed to
        /// onValueChanged.</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                // With no options, a value other than the current one still stores 0 and invokes
                // onValueChanged in this stub, unlike Unity's Dropdown, which returns without a
                // change when options is empty.
                if (value == m_Value) { return; }
                m_Value = System.Math.Clamp(value, 0, System.Math.Max(0, options.Count - 1));
                onValueChanged.Invoke(m_Value);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public Vector2 velocity;
        public void StopMovement() { velocity = Vector2.zero; }
    }
}
