// Stand-in for the Unity engine's ScrollRect and GraphicRaycaster (not the engine): plain holders; nothing scrolls or
// raycasts by itself.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        private Vector2 _normalizedPosition;

        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; } = new ScrollRectEvent();

        public Vector2 normalizedPosition
        {
            get { return _normalizedPosition; }
            // Unity moves the content rect to match a new position, but this only stores the value
            // and fires onValueChanged at once.
            set
            {
                if (value == _normalizedPosition)
                {
                    return;
                }
                _normalizedPosition = value;
                onValueChanged.Invoke(value);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return _normalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, _normalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return _normalizedPosition.y; }
            set { normalizedPosition = new Vector2(_normalizedPosition.x, value); }
        }

        public void StopMovement() { velocity = Vector2.zero; }
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
