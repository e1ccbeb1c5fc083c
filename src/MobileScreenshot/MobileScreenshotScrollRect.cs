/*
 * Forwards the EventSystem's begin-drag, drag and end-drag callbacks to three UnityEvents, which
 * can be wired up in the inspector. The pointer data is dropped and only the moment of each event
 * is passed on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MobileScreenshot
{
    public class MobileScreenshotScrollRect : MonoBehaviour, IEventSystemHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        [SerializeField]
        public UnityEvent onBeginDragEvent = new UnityEvent();
        [SerializeField]
        public UnityEvent onDragEvent = new UnityEvent();
        [SerializeField]
        public UnityEvent onEndDragEvent = new UnityEvent();
        public void OnBeginDrag(PointerEventData eventData)
        {
            onBeginDragEvent.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            onDragEvent.Invoke();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
           
            onEndDragEvent.Invoke();
        }
    }


   
}
