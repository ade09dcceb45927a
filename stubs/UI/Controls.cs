// Stand-in for the engine's UnityEngine.UI controls: Selectable, Button, InputField, Toggle, Slider, Dropdown,
// ScrollRect and the layout groups. They keep their state and fire their events; nothing is drawn or laid out.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white };
        public Graphic targetGraphic;

        /// <summary>The Image that shows the control: the target graphic, else the Image on the same object.</summary>
        public Image image
        {
            get
            {
                if (targetGraphic == null) targetGraphic = GetComponent<Image>();
                return targetGraphic as Image;
            }
            set => targetGraphic = value;
        }

        /// <summary>Whether a click would reach the control now (active, enabled and interactable).</summary>
        public bool IsInteractable() => interactable && isActiveAndEnabled;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A click, as the input system delivers it: onClick fires unless the button is inactive or
        /// not interactable.</summary>
        public void Press()
        {
            if (IsInteractable()) onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        string shown = "";
        public int characterLimit;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        /// <summary>Setting a different text (from code or typing) fires onValueChanged, as Unity does.</summary>
        public string text
        {
            get => shown;
            set
            {
                var v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == shown) return;
                shown = v;
                onValueChanged.Invoke(shown);
            }
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool on = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float min, max = 1f, current;
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] RectTransform handle;

        public float minValue { get => min; set { min = value; Set(current); } }
        public float maxValue { get => max; set { max = value; Set(current); } }
        public float value { get => current; set => Set(value); }
        float normalizedValue => Mathf.Approximately(min, max) ? 0f : Mathf.InverseLerp(min, max, current);

        /// <summary>The handle: a child "Handle" unless one was set. It sits along the slider's width by the value.</summary>
        public RectTransform handleRect
        {
            get
            {
                if (handle == null)
                {
                    handle = (RectTransform)new GameObject("Handle") { placeholder = true }.transform;
                    handle.SetParent(transform, false);
                    PlaceHandle();
                }
                return handle;
            }
            set { handle = value; PlaceHandle(); }
        }

        void Set(float v)
        {
            v = Mathf.Clamp(v, min, max);
            if (v == current) { PlaceHandle(); return; }
            current = v;
            PlaceHandle();
            onValueChanged.Invoke(current);
        }

        void PlaceHandle()
        {
            if (handle == null || !(transform is RectTransform rt)) return;
            handle.anchoredPosition = new Vector2((normalizedValue - 0.5f) * rt.sizeDelta.x, handle.anchoredPosition.y);
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        int selected;
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>The chosen option's index; setting a different one shows it and fires onValueChanged.</summary>
        public int value
        {
            get => selected;
            set
            {
                int v = Mathf.Clamp(value, 0, Math.Max(options.Count - 1, 0));
                if (v == selected) return;
                selected = v;
                RefreshShownValue();
                onValueChanged.Invoke(selected);
            }
        }

        public void AddOptions(List<string> texts)
        {
            foreach (var t in texts) options.Add(new OptionData(t));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            options.Clear();
            selected = 0;
            RefreshShownValue();
        }

        /// <summary>Shows the chosen option's text in the caption.</summary>
        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = selected < options.Count ? options[selected].text : "";
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform viewportRect;
        [SerializeField] RectTransform contentRect;

        /// <summary>The viewport: a child "Viewport" unless one was set.</summary>
        public RectTransform viewport
        {
            get
            {
                if (viewportRect == null) viewportRect = Child(transform, "Viewport");
                return viewportRect;
            }
            set => viewportRect = value;
        }

        /// <summary>The scrolled content: a child "Content" of the viewport unless one was set.</summary>
        public RectTransform content
        {
            get
            {
                if (contentRect == null) contentRect = Child(viewport, "Content");
                return contentRect;
            }
            set => contentRect = value;
        }

        static RectTransform Child(Transform parent, string name)
        {
            foreach (Transform c in parent) if (c.name == name) return (RectTransform)c;
            var t = (RectTransform)new GameObject(name) { placeholder = true }.transform;
            t.SetParent(parent, false);
            return t;
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
    }
}
