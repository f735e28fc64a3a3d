// Stand-in for the Unity engine's UI (UnityEngine.UI), events (UnityEngine.Events) and pointer
// events (UnityEngine.EventSystems): state only, no drawing.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Listeners, widget fields and request flags are plain stored values that other code sets and
    /// reads directly.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;

        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rt) rt.sizeDelta = sprite.worldSize * 100;
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    /// <summary>Scrolls its content sideways: 0 shows the content's left edge, 1 its right edge.</summary>
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        private float horizontal;

        /// <summary>
        /// Unity derives this getter from the content and viewport bounds; here it returns the last
        /// value set, and the setter moves content only when both are assigned.
        /// </summary>
        public float horizontalNormalizedPosition
        {
            get { return horizontal; }
            set
            {
                horizontal = value;
                if (content == null || viewport == null) return;
                float view = viewport.sizeDelta.x, hidden = Mathf.Max(0, content.sizeDelta.x - view);
                content.localPosition = new Vector3(-view / 2 - value * hidden, content.localPosition.y, content.localPosition.z);
            }
        }
    }

    public class GraphicRaycaster : Behaviour
    {
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;

        public PointerEventData(EventSystem eventSystem)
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

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.Networking
{
    using System;

    public class UploadHandler : IDisposable
    {
        public string contentType;

        public void Dispose()
        {
        }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        /// <summary>
        /// The data is discarded, unlike Unity, which uploads it as the request body.
        /// </summary>
        public UploadHandlerRaw(byte[] data)
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    /// <summary>No network here: every request ends at once as a network error and touches no host.</summary>
    public class UnityWebRequest : IDisposable
    {
        public UploadHandler uploadHandler;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Delete(string uri)
        {
            return new UnityWebRequest();
        }

        /// <summary>
        /// Headers are ignored here; Unity adds them to the request.
        /// </summary>
        public void SetRequestHeader(string name, string value)
        {
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            isNetworkError = true;
            error = "Cannot resolve destination host";
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose()
        {
        }
    }
}
