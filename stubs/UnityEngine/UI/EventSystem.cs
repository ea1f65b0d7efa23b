// Stand-in for UnityEngine.EventSystems (not Unity): EventSystem.current, event data and the pointer handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem s_Current;

        // As in Unity: the one set explicitly, else the first live (active and enabled) EventSystem.
        public static EventSystem current
        {
            get
            {
                if (s_Current != null && s_Current.isActiveAndEnabled)
                {
                    return s_Current;
                }
                List<EventSystem> live = Engine.Live<EventSystem>();
                return live.Count > 0 ? live[0] : null;
            }
            set { s_Current = value; }
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
