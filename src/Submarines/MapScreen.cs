/*
 * Play-mode selection screen that starts the selected mode and takes over the main screen's battle
 * button while it is visible. Awake wires the play button to PlaySelectedGame, injects
 * dependencies and turns on the default playmode toggle if the base is not yet initialized.
 * OnEnable and OnDisable mirror each other. If the top overlay is the main screen controller, its
 * battle button is turned off and back on; otherwise the controller is hidden on enable and shown
 * as an overlay on disable.
 */
using Sirenix.OdinInspector;
using I2.Loc;
using ServerClientCommon;
using Submarines;
using Submarines.Tutorials;
using S;
using SharedLogicClient;
using SharedLogicClient.Battle;
using SharedLogicClient.Battle.Matchmaking;
using DraviBex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class MapScreen : MainMenuUiPlayGamePanelBehaviour
    {
        [UnityDI.Dependency]
        private Gui _gui;
        [SerializeField]
        private Button _playButton;
        [SerializeField]
        private TextMeshProUGUI _playmodeTitle;
        [SerializeField]
        private TextMeshProUGUI _playmodeDescription;
        [SerializeField]
        private Image _playmodeImage;

        protected override void Awake()
        {
            base.Awake();
            if (SelectedPlaymode == null)
            {
                Debug.LogError("Assign playmode selected by default");
            }

            // The delegate is stored so that OnDestroy removes exactly the same listener instance.
            OnPlayButtonClicked = () => { PlaySelectedGame(); };
            _playButton.onClick.AddListener(OnPlayButtonClicked);
            // Injection runs in Awake, so _gui is already set when OnEnable and OnDisable use it.
            UnityDI.ContainerHolder.Container.BuildUp(this);
            if (!Initialized)
            {
                SelectedPlaymode.GetComponent<Toggle>().isOn = true;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (_gui.TopOverlay as UiMainScreenController != null)
            {
                (_gui.TopOverlay as UiMainScreenController).SetBattleButton(false);
            }
            else
            {
                _gui.Hide<UiMainScreenController>();
            }
        }
        protected void OnDisable()
        {
            if (_gui.TopOverlay as UiMainScreenController != null)
            {
                (_gui.TopOverlay as UiMainScreenController).SetBattleButton(true);
            }
            else
            {
                _gui.Show<UiMainScreenController>(GuiScreenType.Overlay);
            }
        }
        void OnDestroy()
        {
            _playButton.onClick.RemoveListener(OnPlayButtonClicked);
        }

        public void SetTitleAndDescription(string localizedTitle, string localizedDescription, Sprite sprite)
        {
            _playmodeTitle.text = localizedTitle;
            _playmodeDescription.text = localizedDescription;
            _playmodeImage.sprite = sprite;
            
        }
        

        /// <summary>
        /// Navigation goes back through Gui's own screen history rather than to a fixed screen.
        /// </summary>
        public void Back()
        {
            _gui.GoBack();
        }
    }
}
