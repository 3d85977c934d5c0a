// Stand-in for the Unity engine's UI (UnityEngine.UI) and TextMesh Pro (TMPro).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class InputField : MonoBehaviour
    {
        private string m_Text = "";
        public OnChangeEvent onValueChange = new OnChangeEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == (value ?? ""))
                    return;
                m_Text = value ?? "";
                onValueChange.Invoke(m_Text);
            }
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }
    }

    public class Dropdown : MonoBehaviour
    {
        private int m_Value;
        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        // kept within the options, shown in the caption; with no options it is left alone
        public int value
        {
            get { return m_Value; }
            set
            {
                if (options.Count == 0)
                    return;
                value = Math.Max(0, Math.Min(value, options.Count - 1));
                if (value == m_Value)
                    return;
                m_Value = value;
                if (captionText)
                    captionText.text = options[value].text;
                onValueChanged.Invoke(value);
            }
        }

        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// Here this is a plain field, so setting it fires no onValueChanged event, unlike Unity's
        /// Toggle.
        /// </summary>
        public bool isOn;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}
