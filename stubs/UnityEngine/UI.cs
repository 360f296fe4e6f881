// Stand-in for the Unity engine's UI widgets (UnityEngine.UI): their data and events, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_FontSize = 14;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        // No font is loaded: the widest line is measured at half the font size per character,
        // and the full font size for wide (CJK) characters.
        public float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (string line in m_Text.Split('\n'))
                {
                    float width = 0f;
                    foreach (char c in line)
                    {
                        width += c >= '\u2E80' ? m_FontSize : m_FontSize * 0.5f;
                    }
                    widest = Mathf.Max(widest, width);
                }
                return widest;
            }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // The sprite's width in canvas pixels (100 pixels per world unit); 0 without a sprite.
        public float preferredWidth
        {
            get { return m_Sprite == null ? 0f : m_Sprite.bounds.size.x * 100f; }
        }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleGroup m_Group = null;
        public ToggleEvent onValueChanged = new ToggleEvent();

        // Fires onValueChanged only when the value changes; turned on, it turns its group's others off.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                if (value && m_Group != null)
                {
                    foreach (Toggle other in m_Group.m_Toggles)
                    {
                        if (other != this)
                        {
                            other.isOn = false;
                        }
                    }
                }
                onValueChanged.Invoke(value);
            }
        }

        private void Awake()
        {
            if (m_Group != null)
            {
                m_Group.m_Toggles.Add(this);
            }
        }
    }

    // Toggles that name it as their group: at most one of them is on.
    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> m_Toggles = new List<Toggle>();
    }

    // A value from 0 to 1.
    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
        }

        // Ending the edit is the caller's onEndEdit.Invoke.
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
