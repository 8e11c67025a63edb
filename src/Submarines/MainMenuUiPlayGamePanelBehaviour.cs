using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// A panel that picks a play mode and starts it.
    /// </summary>
    public class MainMenuUiPlayGamePanelBehaviour : MonoBehaviour
    {
        [SerializeField]
        protected Toggle SelectedPlaymode;

        protected UnityAction OnPlayButtonClicked;

        public bool Initialized { get; protected set; }

        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        public void PlaySelectedGame()
        {
        }
    }
}
