// Stand-in for the Unity engine: UI components, events and pointer handlers. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners bound as in the Inspector (persistent: copied with the object) and added by code (runtime).</summary>
    public abstract class UnityEventBase
    {
        internal List<(Object target, string method, object arg)> persistent = new List<(Object, string, object)>();

        /// <summary>Binds target.method, as the Inspector would; arg, when given, is passed instead of the event's value.</summary>
        public void AddPersistentListener(Object target, string method, object arg = null) { persistent.Add((target, method, arg)); }

        internal UnityEventBase CopyRemapped(Func<object, object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var p in persistent) copy.persistent.Add(((Object)remap(p.target), p.method, remap(p.arg)));
            return copy;
        }

        protected void InvokePersistent(object value, bool hasValue)
        {
            foreach (var p in persistent.ToArray())
            {
                if (!p.target) continue;
                object arg = p.arg ?? (hasValue ? value : null);
                MethodInfo m = Engine.FindMessage(p.target.GetType(), p.method, arg);
                if (m == null) { Debug.LogError("No method " + p.method + " on " + p.target.name); continue; }
                object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
                if (p.target is MonoBehaviour b) Engine.Invoke(m, b, args);
                else m.Invoke(p.target, args);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent(null, false);
            foreach (UnityAction a in calls.ToArray()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0, true);
            foreach (UnityAction<T0> a in calls.ToArray()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        /// <summary>
        /// The event system argument is ignored and kept nowhere here; in Unity it is stored on the
        /// event data.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    /// <summary>
    /// Only the two hover types exist in this stub; Unity's EventTriggerType also has pointer down,
    /// up, click, drag, scroll and other entries.
    /// </summary>
    public enum EventTriggerType { PointerEnter, PointerExit }

    /// <summary>Calls bound methods when the pointer enters or leaves this object.</summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();
        void Fire(EventTriggerType type, BaseEventData e) { foreach (Entry t in triggers) if (t.eventID == type) t.callback.Invoke(e); }
        public void OnPointerEnter(PointerEventData eventData) { Fire(EventTriggerType.PointerEnter, eventData); }
        public void OnPointerExit(PointerEventData eventData) { Fire(EventTriggerType.PointerExit, eventData); }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }
    public class CanvasGroup : Component { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Image : Graphic { public Sprite sprite; }
    public class RawImage : Graphic { public Texture texture; }
    public class Text : Graphic { public string text = ""; }

    public class Selectable : Behaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float current;
        public float value
        {
            get { return current; }
            set
            {
                float v = Math.Max(minValue, Math.Min(maxValue, value));
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class InputField : Selectable { public string text = ""; }

    /// <summary>Stacks its children downwards, spacing apart, as a layout pass would, from its first frame's Start on.</summary>
    public class VerticalLayoutGroup : MonoBehaviour
    {
        public float spacing = 40;
        void Start() { LateUpdate(); }
        void LateUpdate()
        {
            int i = 0;
            // Children go at fixed steps of spacing below the first, whatever their size, with no
            // padding or alignment; Unity's group stacks children by their layout heights and has
            // a default spacing of 0.
            foreach (Transform child in transform) child.localPosition = new Vector3(0, -spacing * i++, 0);
        }
    }
}
