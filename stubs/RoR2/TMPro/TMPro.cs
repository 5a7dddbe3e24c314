// Stand-in for TextMesh Pro: text components and dropdown; values are stored, nothing is drawn, events call their listeners.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        protected string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize = 36f;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData() { }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public TMP_Text captionText;
        List<OptionData> _options = new List<OptionData>();
        int _value;
        public List<OptionData> options { get => _options; set { _options = value ?? new List<OptionData>(); RefreshShownValue(); } }
        public int value
        {
            get => _value;
            set { var v = Mathf.Clamp(value, 0, Mathf.Max(0, options.Count - 1)); if (v == _value) return; _value = v; RefreshShownValue(); onValueChanged.Invoke(v); }
        }
        public void ClearOptions() { options.Clear(); _value = 0; RefreshShownValue(); }
        public void AddOptions(List<OptionData> newOptions) { options.AddRange(newOptions); RefreshShownValue(); }
        /// <summary>
        /// Only the caption text is set here. TextMesh Pro's dropdown also updates a caption image,
        /// and this stub has no field for one.
        /// </summary>
        public void RefreshShownValue() { if (captionText) captionText.text = _value < options.Count ? options[_value].text ?? "" : ""; }
    }
}
