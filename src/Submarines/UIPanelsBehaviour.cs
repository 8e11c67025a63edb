using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The battle canvas; its children are panels, one open at a time.
    /// </summary>
    [RequireComponent(typeof(Canvas), typeof(CanvasGroup))]
    public class UIPanelsBehaviour : MonoBehaviour
    {
        public static UIPanelsBehaviour Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void OpenPanel(string panelName)
        {
            foreach (Transform panel in transform)
            {
                panel.gameObject.SetActive(panel.name == panelName);
            }
        }
    }
}
