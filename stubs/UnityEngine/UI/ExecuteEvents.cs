// Stand-in for UnityEngine.EventSystems.ExecuteEvents (not Unity): delivers an event to the enabled handlers on an object.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            T t = data as T;
            if (t == null)
            {
                throw new ArgumentException(string.Format("Invalid type: {0} passed to event expecting {1}", data == null ? "null" : data.GetType().ToString(), typeof(T)));
            }
            return t;
        }

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } =
            (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } =
            (h, d) => h.OnPointerUp(ValidateEventData<PointerEventData>(d));
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } =
            (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));

        // Handlers on target: components implementing T, Behaviours only when active and enabled.
        private static List<T> GetEventList<T>(GameObject go) where T : IEventSystemHandler
        {
            List<T> results = new List<T>();
            if (go == null || !go.activeInHierarchy)
            {
                return results;
            }
            foreach (Component c in go.GetComponents<Component>())
            {
                if (!(c is T))
                {
                    continue;
                }
                Behaviour b = c as Behaviour;
                if (b != null && !b.isActiveAndEnabled)
                {
                    continue;
                }
                results.Add((T)(object)c);
            }
            return results;
        }

        // As in Unity: every handler is called (an exception is logged and the rest still run);
        // true if the target had at least one handler.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = GetEventList<T>(target);
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            return handlers.Count > 0;
        }
    }
}
