/*
 * Switches between four quest tabs. Each tab pairs a button with its own screen, an underline
 * image that is colored active or inactive, and an attention marker. Awake fills a list of these
 * pairings keyed by a quest class string, and every lookup goes through that key. A button click
 * and OpenTab work the same way: they hide every entry, refresh the attention markers from the
 * quest module's completed-quest flags, and then show only the chosen entry. The injected quest
 * module must be in place before any tab switch, because each switch queries it.
 */
using DG.Tweening;
using UnityDI;
using DraviBex.Quests;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiQuestsScreenButtonsController : MonoBehaviour
    {
        /// <summary>
        /// Filled by BuildUp in Awake. CheckAttention reads it on every tab switch.
        /// </summary>
        [Dependency]
        private DraviBex.SharedLogic.Modules.QuestModule _questModule;
        [SerializeField]
        private Button _dialyButton;
        [SerializeField]
        private Button _careerButton;
        [SerializeField]
        private Button _missionsButton;
        [SerializeField]
        private Button _rewardButton;
        [SerializeField]
        private UiQuestScreen _dialyScreen;
        [SerializeField]
        private UiQuestScreen _careerScreen;
        [SerializeField]
        private UiQuestEventScreen _missionsScreen;
        [SerializeField]
        private UiQuestRewardScreen _rewardScreen;
        [SerializeField]
        private Image _dialyLineImage;
        [SerializeField]
        private Image _careerLineImage;
        [SerializeField]
        private Image _missionsLineImage;
        [SerializeField]
        private Image _rewardLineImage;
        [SerializeField]
        private Image _dialyAttention;
        [SerializeField]
        private Image _careerAttention;
        [SerializeField]
        private Image _missionsAttention;
        [SerializeField]
        private Image _rewardAttention;
        /// <summary>
        /// Applied to an entry's line image when its tab is shown. _inactiveColor is applied to
        /// every other entry's line image.
        /// </summary>
        [SerializeField]
        private Color _activeColor;
        [SerializeField]
        private Color _inactiveColor;
        /// <summary>
        /// Holds one entry per tab. Find returns the first entry whose class matches, so each quest
        /// class string works as a unique key.
        /// </summary>
        private System.Collections.Generic.List<QuestButtonScreen> buttonsWithScreen = new System.Collections.Generic.List<QuestButtonScreen>();

        private void Awake()
        {
            // Must run before OpenTab below, because OpenTab reaches CheckAttention, which uses
            // _questModule.
            ContainerHolder.Container.BuildUp(this);

            // Entries are added even when the serialized references are null. The visibility
            // helpers skip null screens and null lines later.
            buttonsWithScreen.Add(new QuestButtonScreen(
                _dialyButton,
                _dialyScreen,
                _dialyLineImage,
                _dialyAttention,
                "Regular")
            );

            buttonsWithScreen.Add(new QuestButtonScreen(
                _careerButton,
                _careerScreen,
                _careerLineImage,
                _careerAttention,
                "Achievement")
            );

            buttonsWithScreen.Add(new QuestButtonScreen(
                _missionsButton,
                _missionsScreen,
                _missionsLineImage,
                _missionsAttention,
                "Weekly")
            );

            buttonsWithScreen.Add(new QuestButtonScreen(
                _rewardButton,
                _rewardScreen,
                _rewardLineImage,
                _rewardAttention,
                "daily")
            );


            // Shows the "Regular" tab and refreshes the markers before any click listener exists.
            OpenTab("Regular");

            if (_dialyButton != null)
            {
                _dialyButton.onClick.AddListener(OnClickDialyButton);
            }

            if (_careerButton != null)
            {
                _careerButton.onClick.AddListener(OnClickCarrerButton);
            }

            if (_missionsButton != null)
            {
                _missionsButton.onClick.AddListener(OnClickMissionsButton);
            }

            if (_rewardButton != null)
            {
                _rewardButton.onClick.AddListener(OnClickRewardButton);
            }
        }

        /// <summary>
        /// A null or empty class returns at once. A class with no entry matches nothing and does
        /// nothing. The method is public, so other code can set a marker directly.
        /// </summary>
        public void SetAttenton(string questClass,bool active)
        {
            if (string.IsNullOrEmpty(questClass))
            {
                return;
            }

            // Compares strings exactly and case-sensitively, so "regular" would not match the
            // "Regular" entry.
            var button = buttonsWithScreen.Find(x => x.QuestClass == questClass);
            if (button != null)
            {
                button.AttentionImage.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Each click handler follows the same hide-all-then-show pattern as OpenTab, using a fixed
        /// class string.
        /// </summary>
        private void OnClickDialyButton()
        {
            SetAllInactive();
            SetActive("Regular", true);
        }

        private void OnClickCarrerButton()
        {
            SetAllInactive();
            SetActive("Achievement", true);
        }

        private void OnClickMissionsButton()
        {
            SetAllInactive();
            SetActive("Weekly", true);
        }

        private void OnClickRewardButton()
        {
            SetAllInactive();
            SetActive("daily", true);
        }

        private void SetVisibleQuestScreen(QuestsScreen screen, bool active)
        {
            if (screen != null)
            {
                screen.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Picks the color before the null check. A null line is left alone.
        /// </summary>
        private void SetVisibleImage(Image line, bool active)
        {
            var colorTo = active ? _activeColor : _inactiveColor;

            if (line != null)
            {
                line.color = colorTo;
            }
        }

        /// <summary>
        /// For an unknown class, every tab ends up hidden and no tab is shown.
        /// </summary>
        public void OpenTab(string classQuest)
        {
            SetAllInactive();
            SetActive(classQuest, true);
        }

        /// <summary>
        /// The same flag drives both screen visibility and line color, so false hides the screen
        /// and colors its line inactive.
        /// </summary>
        private void SetActive(string classQuest, bool active)
        {
            var button = buttonsWithScreen.Find(x => x.QuestClass == classQuest);

            if (button != null)
            {
                SetVisibleQuestScreen(button.QuestScreen, active);
                SetVisibleImage(button.QuestLineImage, active);
            }
        }

        /// <summary>
        /// Looks each entry up again by its own class. This resets every entry as long as the class
        /// strings are distinct.
        /// </summary>
        private void SetAllInactive()
        {
            foreach (var button in buttonsWithScreen)
            {
                SetActive(button.QuestClass, false);
            }

            // Runs on every tab switch, so the markers reflect the module state at the moment of
            // the click.
            CheckAttention();
        }

        /// <summary>
        /// Queries only three classes. The "daily" entry's marker changes only through a direct
        /// SetAttenton call.
        /// </summary>
        private void CheckAttention()
        {
            SetAttenton("Regular", _questModule.CompletedQuestsForClass("Regular"));
            SetAttenton("Achievement", _questModule.CompletedQuestsForClass("Achievement"));
            SetAttenton("Weekly", _questModule.CompletedQuestsForClass("Weekly"));
        }

        /// <summary>
        /// RemoveAllListeners also drops any listeners that other code added to these buttons.
        /// </summary>
        private void OnDestroy()
        {
            if (_dialyButton != null)
            {
                _dialyButton.onClick.RemoveAllListeners();
            }

            if (_careerButton != null)
            {
                _careerButton.onClick.RemoveAllListeners();
            }

            if (_missionsButton != null)
            {
                _missionsButton.onClick.RemoveAllListeners();
            }

            if (_rewardButton != null)
            {
                _rewardButton.onClick.RemoveAllListeners();
            }
        }

        private partial class QuestButtonScreen
        {
            /// <summary>
            /// Set once in the constructor and exposed only through read-only properties, so an
            /// entry never changes after Awake.
            /// </summary>
            private string questClass;
            private Button questButton;
            private QuestsScreen questScreen;
            private Image questLineImage;
            private Image attentionImage;

            public string QuestClass { get { return questClass; } }
            public Button QuestButton { get { return questButton; } }
            public QuestsScreen QuestScreen { get { return questScreen; } }
            public Image QuestLineImage { get { return questLineImage; } }
            public Image AttentionImage { get { return attentionImage; } }

            /// <summary>
            /// The quest class comes last in the parameter list, although it is the key used for
            /// lookups.
            /// </summary>
            public QuestButtonScreen(Button _questButton, QuestsScreen _questScreen, Image _questLineImage, Image _attentionImage, string _questClass)
            {
                questButton = _questButton;
                questScreen = _questScreen;
                questLineImage = _questLineImage;
                attentionImage = _attentionImage;
                questClass = _questClass;
            }
        }
    }
}
