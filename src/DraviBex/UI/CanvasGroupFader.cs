/*
 * Moves CurrentAlpha towards 0 or 1 each frame at _fadeSpeed per second, and subclasses decide
 * what that alpha drives. SetActive starts a fade and lets a subclass react through
 * SetPopupBackgroundState. SetActiveNow jumps straight to the end state.
 */
using UnityEngine;

namespace DraviBex.UI
{
    /// <summary>
    /// Fades its object in and out; it goes inactive once faded out.
    /// </summary>
    public abstract class CanvasGroupFader : MonoBehaviour
    {
        [SerializeField]
        private float _fadeSpeed = 5f;

        protected float _targetAlpha;

        protected abstract float CurrentAlpha { get; set; }

        public void SetActive(bool b)
        {
            _targetAlpha = b ? 1 : 0;
            if (b)
            {
                gameObject.SetActive(true);
            }
            SetPopupBackgroundState(b);
        }

        public void SetActiveNow(bool b)
        {
            _targetAlpha = b ? 1 : 0;
            CurrentAlpha = _targetAlpha;
            gameObject.SetActive(b);
        }

        protected virtual void SetPopupBackgroundState(bool b)
        {
        }

        public virtual void Update()
        {
            // With the default speed of 5, a full fade takes 0.2 seconds: at 60 frames a second
            // each frame moves about 0.083, so 12 frames.
            CurrentAlpha = Mathf.MoveTowards(CurrentAlpha, _targetAlpha, _fadeSpeed * Time.deltaTime);
            // Reaching 0 deactivates the object, which stops its Update, so a fade in has to
            // reactivate it first, as SetActive(true) does.
            if (CurrentAlpha == 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
