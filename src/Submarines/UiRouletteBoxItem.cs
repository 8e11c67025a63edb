/*
 * Displays one roulette chest: its sprite, its key price, a title built from its id, and an
 * optional free-by-ad button that shows a live cooldown. Initialize must run first, because
 * OnEnable and the free-button logic depend on the stored chest. Buying and free opening are not
 * carried out here. They are raised as events that carry the chest. SetViewButton switches the
 * price button between raising the buy event and showing a need-key dialog, which can open the
 * premium shop's Keys tab. While the object is active, a coroutine refreshes the free button once
 * a second.
 */
using DarkTonic.MasterAudio;
using System;
using S;
using UnityDI;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using DraviBex.Utils;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiRouletteBoxItem : MonoBehaviour
    {
        [Dependency]
        private SpritesDatabase _spritesDatabase;
        [Dependency]
        private RouletteEventsModule _rouletteEventsModule;
        [Dependency]
        private DraviBex.ServerClientUtils.SharedTime _sharedTime;
        [SerializeField]
        private Button _descriptionButton;
        [SerializeField]
        private Image _boxItem;
        [SerializeField]
        private UIColorButtonPrice _uiButton;
        [SerializeField]
        private UIColorButton _freeButton;
        [SerializeField]
        private GameObject _enabledButtonState;
        [SerializeField]
        private TextMeshProUGUI _name;
        /// <summary>
        /// Null until Initialize is called. OnEnable checks it before doing anything.
        /// </summary>
        private PirateBoxChestDef _box;
        /// <summary>
        /// Kept so that OnEnable can rebuild the free button with the same readiness after the
        /// object is reactivated.
        /// </summary>
        private bool _adsReady;
        public event Action<PirateBoxChestDef> BoxBuyClicked;
        public event Action<PirateBoxChestDef> BoxForFreeClicked;

        public PirateBoxChestDef Box { get { return _box; } }

        /// <summary>
        /// Unity stops an object's coroutines when it is deactivated, so this restarts the cooldown
        /// loop on re-enable.
        /// </summary>
        protected void OnEnable()
        {
            if (_box != null && gameObject.activeInHierarchy)
            {
                SetFreeButton(_adsReady);
            }
        }

        protected void Awake()
        {
            ContainerHolder.Container.BuildUp(this);

            if (_descriptionButton != null)
            {
                _descriptionButton.onClick.AddListener(OnClickDescription);
            }
        }

        private void OnDestroy()
        {
            if (_descriptionButton != null)
            {
                _descriptionButton.onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Sets the sprite by chest name and the price in keys, then the free button, then the
        /// localized title from the chest id.
        /// </summary>
        public void Initialize(PirateBoxChestDef box, bool isReady = true)
        {
            _box = box;
            _boxItem.sprite = _spritesDatabase.GetSprite(_box.Name);
            _uiButton.SetPrice(MoneyType.Keys, box.CostKeys);
            // The free button is first set up with the default ready flag. The second call below,
            // which uses the stored flag, decides its final visibility.
            if (gameObject.activeInHierarchy)
            {
                SetFreeButton();
            }

            _adsReady = isReady;
            if (gameObject.activeInHierarchy)
            {
                SetFreeButton(_adsReady);
            }

            SetTextChest(Box.Id);
        }

        /// <summary>
        /// Leaves everything unchanged when there is no price button. Otherwise it swaps the click
        /// handler, the color, the icon and the label key together.
        /// </summary>
        public void SetViewButton(bool active)
        {
            if (_uiButton == null)
            {
                return;
            }

            if (active)
            {
                _uiButton.OnClickEvent = OnBoxBuy;
                _uiButton.ColorButton = ButtonColor.Green;
                _uiButton.Icon = "0";
                _uiButton.Name = "OpenButtonLabel";
            }
            else
            {
                _uiButton.OnClickEvent = OnInactiveBoxClick;
                _uiButton.ColorButton = ButtonColor.Red;
                _uiButton.Icon = "32";
                _uiButton.Name = "NeedKeyButtonLabel";
            }
        }

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        public void OnBoxBuy()
        {
            if (BoxBuyClicked != null)
            {
                BoxBuyClicked(_box);
            }
        }

        public void OpenBoxForFree()
        {
            if (BoxForFreeClicked != null)
            {
                BoxForFreeClicked(_box);
            }
        }

        /// <summary>
        /// Resolves its services at click time. OK opens the premium shop, and Cancel does nothing.
        /// </summary>
        private void OnInactiveBoxClick()
        {
            var localization = ContainerHolder.Container.Resolve<ILocalization>();
            var gui = ContainerHolder.Container.Resolve<Gui>();


            MessageBoxScreen.Show(new MessageBoxDef
            {
                Caption = localization.Get("NeedKeyCaption"),
                Description = localization.Get("NeedKeyDescription"),
                ButtonALabel = localization.Get("OK"),
                ButtonAAction = () =>
                {
                    var premShop = gui.Show<UiPremiumShopMenu>(GuiScreenType.Screen);
                    // Selects the Keys tab only after the frame in which the shop was shown.
                    CoroutineUtil.WaitForEndFrame(premShop, () =>
                    {
                        premShop.SelectTab("Keys");
                    });
                },
                ButtonBLabel = localization.Get("CANCEL"),
                ButtonBAction = () =>
                {
                }
            });
        }

        /// <summary>
        /// Uses the chest id as the localization key for the caption and the chest's description
        /// key for the body.
        /// </summary>
        private void OnClickDescription()
        {
            var localization = ContainerHolder.Container.Resolve<ILocalization>();

            MessageBoxScreen.Show(new MessageBoxDef
            {
                Caption = localization.Get(Box.Id),
                Description = localization.Get(Box.DescriptionKey),

                ButtonALabel = localization.Get("OK"),
                ButtonAAction = () =>
                {
                },
            });
        }

        /// <summary>
        /// Later suffix checks overwrite earlier ones, and "league" may appear anywhere in the id.
        /// For example, "league_box_epic" gives "league_" plus "epic", so the key is
        /// "league_epicRoulette". An id with none of the suffixes gives "commonRoulette".
        /// </summary>
        private void SetTextChest(string textChest)
        {
            if (_name == null)
            {
                return;
            }

            var chestType = "common";
            if (textChest.EndsWith("epic"))
            {
                chestType = "epic";
            }
            if (textChest.EndsWith("advanced"))
            {
                chestType = "advanced";
            }
            if (textChest.EndsWith("ultra"))
            {
                chestType = "ultra";
            }

            var leaguePrefix = "";
            if (textChest.Contains("league"))
            {
                leaguePrefix = "league_";
            }

            var localization = ContainerHolder.Container.Resolve<ILocalization>();
            _name.text = localization.Get(leaguePrefix + chestType + "Roulette");
        }

        /* Free ad chest feature */

        protected void SetFreeButton(bool isReady = true)
        {
            // The free button is visible only when the chest is free and the ad is ready. Each
            // call that passes this test starts another coroutine.
            _freeButton.gameObject.SetActive(_box.ForFree && isReady);
            if (_box.ForFree && isReady)
            {
                StartCoroutine(UpdateMessageRoutine());
            }
        }

        /// <summary>
        /// Loops until Unity stops it, which happens when the object is disabled or destroyed.
        /// </summary>
        private System.Collections.IEnumerator UpdateMessageRoutine()
        {
            while (true)
            {
                UpdateButton();
                yield return new WaitForSeconds(1f);
            }
        }

        private void UpdateButton()
        {
            // A zero or negative cooldown counts as available.
            var currentCooldown = _rouletteEventsModule.GetAdsCooldown(_sharedTime.Now);
            var isOpened = currentCooldown.Ticks <= 0;

            if (isOpened)
            {
                _freeButton.Enable();
            }
            else
            {
                _freeButton.Disable();
            }

            _enabledButtonState.SetActive(isOpened);

            // The label is cleared when the chest is available. Otherwise it shows the remaining
            // cooldown, formatted.
            _freeButton.Name = "";
            if (!isOpened)
            {
                _freeButton.Name = FormatTime.Format(currentCooldown);
            }
        }
    }
}
