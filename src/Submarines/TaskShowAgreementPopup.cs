/*
 * Startup task that holds its completion behind an agreement dialog until the player agrees,
 * unless the config turns the dialog off or the agreed_key preference is already 1.
 */
using System.Collections;
using DraviBex.TaskQueueLib;
using DraviBex.UI;
using DraviBex.Utils;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public class TaskShowAgreementPopup : Task
    {
        [Dependency]
        private Gui _gui;
        [Dependency]
        private UpdateProvider _updateProvider;
        [Dependency]
        private PlanetCommanderConfig _config;

        public override void Run()
        {
            ContainerHolder.Container.BuildUp(this);

            // This task only reads agreed_key and never writes it.
            if (_config.ShowAgreement && PlayerPrefs.GetInt("agreed_key", 0) != 1)
            {
                _updateProvider.StartCoroutine(ShowPopupAndWait());
            }
            else
            {
                OnComplete(this);
            }
        }

        private IEnumerator ShowPopupAndWait()
        {
            var agreementPopup = _gui.Show<AgreementPopup>(GuiScreenType.Dialog, false);
            // Checks Agreed once per frame end, then waits one more frame before completing.
            while (!agreementPopup.Agreed)
            {
                yield return new WaitForEndOfFrame();
            }
            yield return null;
            OnComplete(this);
        }
    }
}
