// A plain stand-in of the Unity engine's UI and event API (UnityEngine.UI, UnityEngine.Events),
// not the engine: components that keep their state, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // The listeners a copy carries over; Instantiate points those of copied objects at the copies.
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> listeners = new List<Delegate>();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public SpriteState spriteState;

        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();
        float m_Value;

        // A new value is sent to the listeners, as when the player moves the handle.
        public float value
        {
            get { return m_Value; }
            set
            {
                // Unity's Slider clamps a new value to minValue..maxValue (0 to 1 by default)
                // before this comparison, but this stub keeps any float as it is given.
                if (m_Value == value)
                    return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    // The view is this object's rect; the normalized position follows the content's place in it.
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool inertia = true;
        public float decelerationRate = 0.135f;
        /// <summary>
        /// These values are only stored here. Unity's ScrollRect moves the content by velocity,
        /// inertia and decelerationRate each frame, which this stub never does.
        /// </summary>
        public Vector2 velocity;

        float view { get { return ((RectTransform)transform).rect.width; } }

        public float horizontalNormalizedPosition
        {
            get
            {
                float range = content.rect.width - view;
                // When the content is no wider than the view, this stub gives 0, while Unity gives
                // 0 or 1 depending on which edge sticks out. This stub also reads
                // anchoredPosition, where Unity uses the content and view bounds.
                return range <= 0 ? 0 : (range / 2 - content.anchoredPosition.x) / range;
            }
            set
            {
                float range = content.rect.width - view;
                content.anchoredPosition = new Vector2(range / 2 - value * range, content.anchoredPosition.y);
            }
        }

        public float verticalNormalizedPosition
        {
            get
            {
                float range = content.rect.height - ((RectTransform)transform).rect.height;
                return range <= 0 ? 0 : (range / 2 - content.anchoredPosition.y) / range;
            }
            set
            {
                float range = content.rect.height - ((RectTransform)transform).rect.height;
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, range / 2 - value * range);
            }
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
        public Vector2 spacing;
        public int constraintCount;
    }

    public class LayoutElement : Behaviour
    {
        public float minWidth;
    }
}
