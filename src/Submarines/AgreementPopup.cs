using DraviBex.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// Asks the player to accept the agreement; the answer is kept in PlayerPrefs "agreed_key".
    /// </summary>
    public class AgreementPopup : MonoBehaviour
    {
        [SerializeField]
        private Button _acceptButton;

        public bool Agreed { get; private set; }

        public void OnAcceptClick()
        {
            Agreed = true;
            PlayerPrefs.SetInt("agreed_key", 1);
            PlayerPrefs.Save();
            GameStatistics.OnAgreementClick();
            ContainerHolder.Container.Resolve<Gui>().Close(gameObject);
        }
    }
}
