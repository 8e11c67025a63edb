/*
 * Shows the quests of one class, reusing pooled row objects. Awake injects dependencies, and every
 * enable or Refresh runs Rebuild and then UpdateScreen. Rebuild returns all rows to their pools,
 * then takes one row per matching quest state and calls Quest.Init on it. Pooled rows stay
 * children of _questsContainer while inactive, which is why the striping skips inactive children.
 */
using System.Collections.Generic;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using Submarines;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DraviBex.Quests
{
    /// <summary>
    /// A tab of the quest window: the quests of one class, made from pooled rows, with empty rows
    /// after them. Each enable rebuilds the list and updates the screen.
    /// </summary>
    public class QuestsScreen : MonoBehaviour
    {
        [SerializeField]
        protected string _questClass;
        [SerializeField]
        private Quest _questPrefab;
        [SerializeField]
        private GameObject _questEmptyPrefab;
        [SerializeField]
        private Transform _questsContainer;
        [SerializeField]
        private Scrollbar _scrollBar;
        [SerializeField]
        private Color _evenBackColor = Color.white;
        [SerializeField]
        private Color _oddBackColor = Color.white;
        [SerializeField]
        protected GameObject _noQuestsAvailable;
        [SerializeField]
        protected UiQuestsScreenButtonsController _buttons;
        [SerializeField]
        protected UIColorButton _rewardButton;

        [Dependency]
        protected QuestModule _questModule;
        /// <summary>
        /// Keyed by quest id; Rebuild looks each state's Id up here.
        /// </summary>
        [Dependency]
        protected Dictionary<string, QuestDef> _questDefsDictionary;
        [Dependency]
        protected SharedTime _sharedTime;
        [Dependency]
        protected ILocalization _localizationData;

        protected List<GameObject> _activeQuest = new List<GameObject>();
        protected List<GameObject> _questEmpty = new List<GameObject>();
        /// <summary>
        /// Inactive rows ready for reuse; they are never destroyed here.
        /// </summary>
        private readonly Stack<GameObject> _questPool = new Stack<GameObject>();
        private readonly Stack<GameObject> _questEmptyPool = new Stack<GameObject>();

        protected virtual void Awake()
        {
            // Unity calls Awake before the first OnEnable, so the dependencies are set before the
            // first Refresh.
            ContainerHolder.Container.BuildUp(this);
        }

        protected virtual void OnEnable()
        {
            Refresh();
        }

        public void Refresh()
        {
            Rebuild();
            UpdateScreen();
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Lists the quests of this screen's class.
        /// </summary>
        protected virtual void Rebuild()
        {
            // Every shown row goes back to its pool first, so one that is no longer listed stays
            // hidden.
            ClearEmptyQuest();
            ClearQuest();
            foreach (var state in _questModule.QuestStates())
            {
                QuestDef def;
                // States with no def, or with a def of another class, get no row.
                if (!_questDefsDictionary.TryGetValue(state.Id, out def) || def.QuestClass != _questClass)
                {
                    continue;
                }
                var quest = GetQuestFromPool();
                _activeQuest.Add(quest);
                quest.GetComponent<Quest>().Init(def);
                quest.SetActive(true);
            }
            // The placeholder shows only when no quest of this class was listed.
            if (_noQuestsAvailable != null)
            {
                _noQuestsAvailable.SetActive(_activeQuest.Count == 0);
            }
        }

        protected virtual void UpdateScreen()
        {
        }

        protected virtual void SetRerollText(int value = 0)
        {
        }

        /// <summary>
        /// Rows are only hidden and pushed back, so a later rebuild reuses them in reverse order.
        /// </summary>
        protected void ClearQuest()
        {
            foreach (var quest in _activeQuest)
            {
                quest.SetActive(false);
                _questPool.Push(quest);
            }
            _activeQuest.Clear();
        }

        protected void ClearEmptyQuest()
        {
            foreach (var quest in _questEmpty)
            {
                quest.SetActive(false);
                _questEmptyPool.Push(quest);
            }
            _questEmpty.Clear();
        }

        /// <summary>
        /// An inactive row holding a Quest, from the pool or new.
        /// </summary>
        protected GameObject GetQuestFromPool()
        {
            // Rows from the pool are already inactive, as ClearQuest left them.
            if (_questPool.Count > 0)
            {
                return _questPool.Pop();
            }
            // New rows start inactive, so callers activate them only after Init.
            var quest = Instantiate(_questPrefab, _questsContainer).gameObject;
            quest.SetActive(false);
            return quest;
        }

        protected GameObject GetEmptyQuestFromPool()
        {
            if (_questEmptyPool.Count > 0)
            {
                return _questEmptyPool.Pop();
            }
            var quest = Instantiate(_questEmptyPrefab, _questsContainer);
            quest.SetActive(false);
            return quest;
        }

        /// <summary>
        /// Stripes the shown rows in their order: the even ones and the odd ones get their own
        /// background colour.
        /// </summary>
        protected void SetBackColorForAll()
        {
            // Only active rows count. For example, with rows A, hidden B and C, A gets the even
            // colour and C the odd one.
            var index = 0;
            foreach (Transform row in _questsContainer)
            {
                // activeSelf is the row's own flag, so rows hidden in the pool are skipped even
                // when their parent is active.
                if (!row.gameObject.activeSelf)
                {
                    continue;
                }
                var back = row.GetComponent<Image>();
                if (back != null)
                {
                    back.color = index % 2 == 0 ? _evenBackColor : _oddBackColor;
                }
                index++;
            }
        }

        /// <summary>
        /// Scrolls the list back to its top.
        /// </summary>
        protected void SetScrollBar()
        {
            if (_scrollBar != null)
            {
                _scrollBar.value = 1f;
            }
        }
    }
}
