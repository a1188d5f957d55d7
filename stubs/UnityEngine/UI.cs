// Stand-in for the Unity engine: Canvas and the UI components (graphics, buttons, toggles, dropdowns, a horizontal scroll view, the graphic raycaster).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        [field: SerializeField]
        public RenderMode renderMode { get; set; }

        [field: SerializeField]
        public Camera worldCamera { get; set; }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        [field: SerializeField]
        public Color color { get; set; } = Color.white;

        [field: SerializeField]
        public bool raycastTarget { get; set; } = true;

        public float TargetAlpha { get; private set; } = 1f;

        /// <summary>
        /// Only records the requested alpha and ignores duration and ignoreTimeScale. Unity fades
        /// the CanvasRenderer's alpha over the duration instead.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => TargetAlpha = alpha;

        internal bool ContainsScreenPoint(Vector2 point)
        {
            if (!(transform is RectTransform rect))
            {
                return false;
            }
            rect.GetScreenRect(out Vector2 min, out Vector2 size);
            return point.x >= min.x && point.x <= min.x + size.x && point.y >= min.y && point.y <= min.y + size.y;
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        private float fillAmountValue = 1f;

        [field: SerializeField]
        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fillAmountValue; }
            set { fillAmountValue = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Graphic
    {
        [field: SerializeField]
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        [field: SerializeField]
        public bool interactable { get; set; } = true;

        internal bool CanBeClicked => isActiveAndEnabled && interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [SerializeField]
        private UnityEvent onClickEvent = new UnityEvent();

        public UnityEvent onClick => onClickEvent;

        /// <summary>
        /// The event data is ignored here, so a click with any pointer button invokes onClick.
        /// Unity's Button reacts only to the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (CanBeClicked)
            {
                onClickEvent.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [SerializeField]
        private bool isOnValue;
        [SerializeField]
        private UnityEvent<bool> onValueChangedEvent = new UnityEvent<bool>();

        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue == value)
                {
                    return;
                }
                isOnValue = value;
                onValueChangedEvent.Invoke(value);
            }
        }

        public UnityEvent<bool> onValueChanged => onValueChangedEvent;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (CanBeClicked)
            {
                isOn = !isOn;
            }
        }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        [SerializeField]
        private int valueField;
        [SerializeField]
        private UnityEvent<int> onValueChangedEvent = new UnityEvent<int>();

        public int value
        {
            get { return valueField; }
            set
            {
                if (options.Count == 0)
                {
                    return;
                }
                int clamped = Mathf.Clamp(value, 0, options.Count - 1);
                if (clamped == valueField)
                {
                    return;
                }
                valueField = clamped;
                RefreshCaption();
                onValueChangedEvent.Invoke(valueField);
            }
        }

        [field: SerializeField]
        public List<OptionData> options { get; set; } = new List<OptionData>();

        [field: SerializeField]
        public Text captionText { get; set; }

        public UnityEvent<int> onValueChanged => onValueChangedEvent;

        private void Start() => RefreshCaption();

        private void RefreshCaption()
        {
            if (captionText != null && valueField >= 0 && valueField < options.Count)
            {
                captionText.text = options[valueField].text;
            }
        }

        /// <summary>
        /// Each click steps to the next option and wraps to 0 after the last. Unity's Dropdown
        /// opens its option list on click instead.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (CanBeClicked && options.Count > 0)
            {
                value = (valueField + 1) % options.Count;
            }
        }

        [System.Serializable]
        public class OptionData
        {
            public OptionData()
            {
            }

            public OptionData(string text) => this.text = text;

            [field: SerializeField]
            public string text { get; set; }
        }
    }

    /// <summary>
    /// A horizontal scroll view: a drag moves the content's x with the pointer, kept between its
    /// first place and that place less the part of its width that the viewport can't show.
    /// </summary>
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler
    {
        public RectTransform content;
        public RectTransform viewport;
        private float homeX = float.NaN;
        private float startX;

        /// <summary>
        /// Unlike Unity's ScrollRect, this stub has no vertical scrolling, no inertia or elastic
        /// overshoot, and no end-drag handling. The limits come only from the content's and
        /// viewport's sizeDelta widths.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (float.IsNaN(homeX))
            {
                homeX = content.anchoredPosition.x;
            }
            startX = content.anchoredPosition.x;
        }

        public void OnDrag(PointerEventData eventData)
        {
            float hidden = System.Math.Max(0f, content.sizeDelta.x - viewport.sizeDelta.x);
            float x = Mathf.Clamp(startX + eventData.position.x - eventData.pressPosition.x, homeX - hidden, homeX);
            content.anchoredPosition = new Vector2(x, content.anchoredPosition.y);
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : MonoBehaviour
    {
        internal override void OnAttach() => Runtime.Raycasters.Add(this);

        internal override void OnDetach() => Runtime.Raycasters.Remove(this);

        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            List<Graphic> hits = new List<Graphic>();
            Collect(gameObject, eventData.position, hits, true);
            for (int i = hits.Count - 1; i >= 0; i--)
            {
                resultAppendList.Add(new RaycastResult { gameObject = hits[i].gameObject });
            }
        }

        private static void Collect(GameObject go, Vector2 point, List<Graphic> hits, bool isCanvasRoot)
        {
            if (!go.activeInHierarchy || (!isCanvasRoot && go.GetComponent<Canvas>() != null))
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is Graphic graphic && graphic.enabled && !graphic.isDestroyed && graphic.raycastTarget && graphic.ContainsScreenPoint(point))
                {
                    hits.Add(graphic);
                }
            }
            foreach (Transform child in go.transformComponent.children)
            {
                Collect(child.owner, point, hits, false);
            }
        }
    }
}
