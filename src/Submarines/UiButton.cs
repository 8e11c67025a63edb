/*
 * A base button: every pointer handler is an empty virtual for subclasses to override. Awake falls
 * back to the Button on the same object when none is serialized.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// A button whose pointer events its subclasses handle; OnClickEvent is what a click does.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class UiButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        protected Button _button;

        public UnityAction OnClickEvent;

        protected virtual void Awake()
        {
            // RequireComponent ensures a Button on this object, so GetComponent finds one when the
            // inspector field is empty.
            if (_button == null)
            {
                _button = GetComponent<Button>();
            }
        }

        /// <summary>
        /// Implementing the interfaces makes the EventSystem call these handlers, and a subclass
        /// overrides only the ones it needs.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }
}
