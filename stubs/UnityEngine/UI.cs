// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events and RectTransform).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, anchoredPosition, anchorMax = new Vector2(1, 1), offsetMin, offsetMax;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour, IRectUser
    {
        [NonSerialized] CanvasRenderer renderer;
        public Color color = Color.white;

        public CanvasRenderer canvasRenderer { get { return renderer ?? (renderer = new CanvasRenderer()); } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>
        /// The ignoreTimeScale argument is ignored, while Unity fades in unscaled time when it is
        /// true.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.FadeTo(alpha, duration); }
    }

    public class Text : Graphic
    {
        string content = "";
        public int fontSize = 14;

        public virtual string text { get { return content; } set { content = value ?? ""; } }

        /// <summary>One line of fontSize per line of text.</summary>
        public virtual float preferredHeight { get { return content.Length == 0 ? 0 : content.Split('\n').Length * fontSize; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour, IRectUser
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>Setting isOn to a new value raises onValueChanged.</summary>
    public class Toggle : Selectable
    {
        bool on = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>The value stays within 0 and maxValue; a new value raises onValueChanged.</summary>
    public class Slider : Selectable
    {
        float current;
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                float clamped = Mathf.Clamp(value, 0, maxValue);
                if (current == clamped) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int top { get; set; }
    }

    public class LayoutGroup : Behaviour, IRectUser
    {
        [NonSerialized] RectOffset offset = new RectOffset();
        public RectOffset padding { get { return offset; } }
    }

    /// <summary>
    /// Only holds its settings: unlike Unity, it never sizes or places its children.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize, spacing;
    }
}
