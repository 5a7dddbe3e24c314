// Stand-in for TextMesh Pro: text components, dropdown and input field; values are stored, nothing is drawn, events call their listeners.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516, BottomLeft = 1025, Bottom = 1026, BottomRight = 1028 }
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, UpperCase = 16, SmallCaps = 32 }

    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        protected string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize = 36f;
        public bool enableAutoSizing, richText = true, enableWordWrapping = true;
        public TMP_FontAsset font;
        public FontStyles fontStyle;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, float arg0) => text = sourceText.Replace("{0}", arg0.ToString());
        public string GetParsedText() => System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "");
        public virtual void ForceMeshUpdate() { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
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
        public void SetValueWithoutNotify(int input) { _value = Mathf.Clamp(input, 0, Mathf.Max(0, options.Count - 1)); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); _value = 0; RefreshShownValue(); }
        public void AddOptions(List<OptionData> newOptions) { options.AddRange(newOptions); RefreshShownValue(); }
        public void AddOptions(List<string> newOptions) { foreach (var o in newOptions) options.Add(new OptionData(o)); RefreshShownValue(); }
        public void AddOptions(List<Sprite> newOptions) { foreach (var o in newOptions) options.Add(new OptionData(null, o)); RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText) captionText.text = _value < options.Count ? options[_value].text ?? "" : ""; }
    }

    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent(), onSubmit = new SubmitEvent();
        public TMP_Text textComponent;
        public int characterLimit;
        string _text = "";
        public string text
        {
            get => _text;
            set { var v = value ?? ""; if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit); if (v == _text) return; _text = v; if (textComponent) textComponent.text = v; onValueChanged.Invoke(v); }
        }
        public void SetTextWithoutNotify(string input) => _text = input ?? "";
    }
}
