// Stand-in for Unity's UI and event system: the values the scripts set and read; the host delivers pointer events.

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        float current;

        public float value
        {
            get { return current; }
            // Clamped only when set; Unity re-clamps when minValue or maxValue change.
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores camera, rotation, scale and pivot and always succeeds, unlike Unity.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
