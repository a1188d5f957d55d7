// Stand-in for the Unity engine: the event system, its pointer events and handlers, and a small touch input module.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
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

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is not kept, whereas Unity's BaseEventData stores it for
        /// access to the current selection and input module.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public Vector2 pressPosition { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    /// <summary>
    /// It has no body, so it holds no triggers and forwards no events, while Unity's EventTrigger
    /// keeps a list of entries and invokes their callbacks per event type.
    /// </summary>
    public class EventTrigger : MonoBehaviour
    {
    }

    public class EventSystem : MonoBehaviour
    {
        private const float DragThreshold = 10f;
        private static readonly List<EventSystem> Systems = new List<EventSystem>();
        private int pressFinger = -1;
        private PointerEventData pressData;
        private GameObject pressHandler;
        private GameObject dragHandler;
        private GameObject clickHandler;
        private bool eligibleForClick;
        private bool dragging;

        public static EventSystem current => Systems.Count > 0 ? Systems[Systems.Count - 1] : null;

        private void OnEnable()
        {
            Systems.Remove(this);
            Systems.Add(this);
        }

        private void OnDisable() => Systems.Remove(this);

        internal static void ResetAll() => Systems.Clear();

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<GraphicRaycaster> raycasters = Runtime.Raycasters.FindAll(r => r.isActiveAndEnabled && r.gameObject.InScene);
            if (raycasters.Count > 1)
            {
                raycasters.Sort((a, b) => Runtime.CompareOrder(b, a));
            }
            foreach (GraphicRaycaster raycaster in raycasters)
            {
                raycaster.Raycast(eventData, raycastResults);
            }
        }

        public bool IsPointerOverGameObject() => IsOverUI(Input.mousePosition);

        public bool IsPointerOverGameObject(int pointerId)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.fingerId == pointerId)
                {
                    return IsOverUI(touch.position);
                }
            }
            return IsOverUI(Input.mousePosition);
        }

        private bool IsOverUI(Vector2 position) => TopHit(position) != null;

        private GameObject TopHit(Vector2 position)
        {
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = position }, results);
            return results.Count > 0 ? results[0].gameObject : null;
        }

        /// <summary>
        /// Only the first touch is handled each frame, and the mouse never is, whereas Unity's
        /// standalone input module processes every touch and falls back to the mouse when there are
        /// none.
        /// </summary>
        internal static void RunInputModule()
        {
            EventSystem system = current;
            if (system != null && system.isActiveAndEnabled && system.gameObject.InScene && Input.touchCount > 0)
            {
                system.Process(Input.GetTouch(0));
            }
        }

        private void Process(Touch touch)
        {
            if (touch.phase == TouchPhase.Began)
            {
                GameObject top = TopHit(touch.position);
                pressFinger = touch.fingerId;
                pressData = new PointerEventData(this) { position = touch.position, pressPosition = touch.position };
                pressHandler = FindHandler<IPointerDownHandler>(top);
                dragHandler = FindHandler<IDragHandler>(top);
                clickHandler = FindHandler<IPointerClickHandler>(top);
                eligibleForClick = true;
                dragging = false;
                Execute<IPointerDownHandler>(pressHandler, h => h.OnPointerDown(pressData));
                return;
            }
            if (touch.fingerId != pressFinger || pressData == null)
            {
                return;
            }
            pressData.position = touch.position;
            if (touch.phase == TouchPhase.Moved)
            {
                if (!dragging && (touch.position - pressData.pressPosition).sqrMagnitude > DragThreshold * DragThreshold)
                {
                    eligibleForClick = false;
                    if (dragHandler != null)
                    {
                        dragging = true;
                        Execute<IBeginDragHandler>(dragHandler, h => h.OnBeginDrag(pressData));
                    }
                }
                if (dragging)
                {
                    Execute<IDragHandler>(dragHandler, h => h.OnDrag(pressData));
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                Execute<IPointerUpHandler>(pressHandler, h => h.OnPointerUp(pressData));
                if (eligibleForClick && clickHandler != null && FindHandler<IPointerClickHandler>(TopHit(touch.position)) == clickHandler)
                {
                    Execute<IPointerClickHandler>(clickHandler, h => h.OnPointerClick(pressData));
                }
                if (dragging)
                {
                    Execute<IEndDragHandler>(dragHandler, h => h.OnEndDrag(pressData));
                }
                pressFinger = -1;
                pressData = null;
                pressHandler = null;
                dragHandler = null;
                clickHandler = null;
                dragging = false;
            }
        }

        private static bool Handles<T>(Component component)
        {
            return component is T && !component.isDestroyed && (!(component is Behaviour behaviour) || behaviour.isActiveAndEnabled);
        }

        private static GameObject FindHandler<T>(GameObject start)
        {
            for (Transform t = start == null ? null : start.transform; t != null; t = t.parentTransform)
            {
                foreach (Component c in t.owner.components)
                {
                    if (Handles<T>(c))
                    {
                        return t.owner;
                    }
                }
            }
            return null;
        }

        private static void Execute<T>(GameObject target, Action<T> action)
        {
            if (target == null)
            {
                return;
            }
            foreach (Component c in target.components.ToArray())
            {
                if (Handles<T>(c))
                {
                    try
                    {
                        action((T)(object)c);
                    }
                    catch (Exception e)
                    {
                        Runtime.LogException(e);
                    }
                }
            }
        }
    }
}
