// Plain stand-in for Unity's UnityEngine.EventSystems: event system, input module, pointer data, handlers and ExecuteEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    // The current event system lets its input module process input once a frame.
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable()
        {
            if (current == null)
                current = this;
        }

        void OnDisable()
        {
            if (current == this)
                current = null;
        }

        void Update()
        {
            if (current != this)
                return;
            BaseInputModule module = GetComponent<BaseInputModule>();
            if (module != null && module.enabled)
                module.Process();
        }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        EventSystem m_EventSystem;

        protected EventSystem eventSystem
        {
            get
            {
                if (m_EventSystem == null)
                    m_EventSystem = GetComponent<EventSystem>();
                return m_EventSystem;
            }
        }

        public abstract void Process();

        public virtual bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped, while Unity's BaseEventData keeps it for
        /// currentInputModule and selectedObject.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public GameObject pointerEnter;
        public Vector3 worldPosition;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = delegate(IPointerClickHandler handler, BaseEventData eventData)
        {
            handler.OnPointerClick((PointerEventData)eventData);
        };

        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = delegate(IPointerEnterHandler handler, BaseEventData eventData)
        {
            handler.OnPointerEnter((PointerEventData)eventData);
        };

        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = delegate(IPointerExitHandler handler, BaseEventData eventData)
        {
            handler.OnPointerExit((PointerEventData)eventData);
        };

        // Calls the handler on each active and enabled component of target implementing T; a
        // handler's exception is logged, as Unity does, and the others still run.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = new List<T>();
            if (target == null)
                return false;
            foreach (Component c in target.components)
            {
                Behaviour b = c as Behaviour;
                if (c is T && !c.m_Destroyed && (b == null || (b.enabled && b.gameObject.activeInHierarchy)))
                    handlers.Add((T)(object)c);
            }
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    // The exception goes through LogError, so it shows as an error line, while
                    // Unity logs it with Debug.LogException.
                    Debug.LogError(e);
                }
            }
            return handlers.Count > 0;
        }
    }
}
