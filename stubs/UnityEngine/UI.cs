// Stand-in for the engine's UI: RectTransform, CanvasGroup, the graphics and the controls, as plain state.
// Controls don't react to pointers here: whoever plays the engine invokes their events. The immediate-mode
// GUI draws nothing; its controls see the click that whoever plays the engine makes (Engine.ClickGUI), and
// OnGUI sees the drags and scrolls it sends (Engine.SendGUIEvent).
namespace UnityEngine
{
    public static class GUI
    {
        internal static string clicked;

        public static bool Toggle(Rect position, bool value, string text) { return text == clicked ? !value : value; }
    }

    /// <summary>The input event OnGUI handles: one that Engine.SendGUIEvent delivers, else a layout pass.</summary>
    public class Event
    {
        public static Event current = new Event();

        public EventType type = EventType.Layout;
        public Vector2 delta;
    }

    public enum EventType { mouseDrag = 3, ScrollWheel = 6, Layout = 8 }

    public static class GUILayout
    {
        public static bool Button(string text) { return text == GUI.clicked; }
    }

    public class Font : Object { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// <summary>
    /// A UI element's transform. The anchored position is the local position (anchors taken at the parent's
    /// pivot); the size is sizeDelta plus the parent's size between the anchors.
    /// </summary>
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        Vector2 size
        {
            get
            {
                RectTransform p = parent as RectTransform;
                return p == null ? sizeDelta : sizeDelta + (anchorMax - anchorMin) * p.size;
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 s = size;
                return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - sizeDelta * pivot; }
            set
            {
                Vector2 change = value - offsetMin;
                sizeDelta -= change;
                anchoredPosition += change * (Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + sizeDelta * (Vector2.one - pivot); }
            set
            {
                Vector2 change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += change * pivot;
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            RectTransform p = parent as RectTransform;
            float parentSize = p == null ? 0f : (axis == Axis.Horizontal ? p.size.x : p.size.y);
            if (axis == Axis.Horizontal) sizeDelta.x = size - parentSize * (anchorMax.x - anchorMin.x);
            else sizeDelta.y = size - parentSize * (anchorMax.y - anchorMin.y);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOn;
    }

    public class Slider : Selectable
    {
        public float value;
        public float maxValue = 1f;
    }

    public class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        public float value;
        public float size;
        public Direction direction;
        public RectTransform handleRect;
    }

    public class ScrollRect : EventSystems.UIBehaviour { }

    public class LayoutElement : EventSystems.UIBehaviour
    {
        public float minWidth;
    }
}
