// Stand-in for Unity's UI, events and event triggers: Graphic, Text, Image, Button, ScrollRect,
// UnityEvent and EventTrigger. Nothing is drawn; the start clicks buttons and triggers by name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg) { foreach (Action<T0> call in listeners.ToArray()) call(arg); }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public sealed class Text : Graphic
    {
        public string text = string.Empty;
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// A plain field here, so values outside 0 to 1 stay as set; Unity clamps fillAmount to
        /// that range.
        /// </summary>
        public float fillAmount = 1f;
    }

    public sealed class Button : Behaviour
    {
        public sealed class ButtonClickedEvent : UnityEvent { }

        [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public sealed class ScrollRect : Behaviour
    {
        /// <summary>
        /// Only a stored field in this stub; Unity's property also scrolls the content.
        /// </summary>
        public Vector2 normalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public sealed class TriggerEvent : UnityEvent<BaseEventData> { }

        public sealed class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [NonSerialized] public List<Entry> triggers = new List<Entry>();
    }
}
