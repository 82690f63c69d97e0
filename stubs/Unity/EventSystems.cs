// Stand-in for the Unity engine's UnityEngine.EventSystems (UIBehaviour, PointerEventData, EventSystem, EventTrigger): event data carries what the host's Pointer gives; EventTrigger's base handlers do nothing.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped in this stub, whereas Unity's BaseEventData keeps
        /// it to reach the current input module and selection.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem = null) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public GameObject pointerPress { get; set; }
        public Camera enterEventCamera { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        private void OnEnable() { current = this; }
        private void OnDisable() { if (current == this) current = null; }
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }
}
