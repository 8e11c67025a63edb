/*
 * Shows one medal slot on a profile, either empty or holding an achievement, and opens the medal
 * chooser when clicked. SetupEmpty or SetupMedal records the slot number, achievement and filled
 * flag and swaps the icon images. SetupButtons then picks the visible edit badge and whether the
 * button reacts. The click handler reads the state those setups stored and passes it to the popup.
 */
using DraviBex.UI;
using S;
using ServerShared.PlayerProfile;
using UnityDI;
using UnityEngine;
using Achievement = ServerShared.PlayerProfile.Achievement;

namespace Submarines
{
	public partial class UIElementMedal : MonoBehaviour
	{
		[Dependency]
		private DraviBex.SharedLogic.Definitions _definitions;
		[Dependency]
		private SpritesDatabase _spritesDatabase;
		[Dependency]
		private DraviBex.SharedLogic.Modules.AchievementsModule _achievementsModule;
		[Dependency]
		private Gui _gui;
		[SerializeField]
		private UnityEngine.UI.Button _button;
		[SerializeField]
		private UnityEngine.UI.Image _buttonEquip;
		[SerializeField]
		private UnityEngine.UI.Image _buttonChange;
		[SerializeField]
		private UnityEngine.UI.Image _imageIcon;
		[SerializeField]
		private UnityEngine.UI.Image _imageIconDisabled;
		private int _slotNum;
		private Achievement _currentAchievement;
		private bool _isSetted;

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
			_button.onClick.AddListener(OnButtonClicked);
		}

		public void SetupEmpty(int slotNum, bool isPlayer)
		{
			_slotNum = slotNum;
			_currentAchievement = null;
			_isSetted = false;

			_imageIconDisabled.enabled = true;
			_imageIcon.enabled = false;

			SetupButtons(isPlayer, true);
		}

		public void SetupMedal(int slotNum, Achievement achievement, bool isPlayer)
		{
			_slotNum = slotNum;
			_currentAchievement = achievement;
			_isSetted = true;


			// AchievementDefDict is indexed directly, so the achievement's DefId must have an
			// entry in the definitions.
			var achDef = _definitions.AchievementDefDict[achievement.DefId];
			var sprite = _spritesDatabase.GetSprite(achDef.Sprite);

			_imageIcon.enabled = true;
			_imageIconDisabled.enabled = false;
			_imageIcon.sprite = sprite;

			SetupButtons(isPlayer, false);
		}

		/// <summary>
		/// On another player's profile neither badge shows and the button stays non-interactable.
		/// On the player's own profile, an empty slot is usable only when at least one achievement
		/// is unlocked; otherwise both badges fade to alpha 0.2 and the button is disabled.
		/// </summary>
		private void SetupButtons(bool isPlayer, bool isEmpty)
		{
			_buttonEquip.gameObject.SetActive(isEmpty && isPlayer);
			_buttonChange.gameObject.SetActive(!isEmpty && isPlayer);
			_button.interactable = isPlayer;

			if (isPlayer)
			{
				var isAvailable = !isEmpty;

				if (isEmpty)
				{
					var unlocked = _achievementsModule.Unlocked;
					isAvailable = unlocked != null && unlocked.Length != 0;
				}

				var unavailableColor = new Color(1f, 1f, 1f, 0.2f);
				_buttonEquip.color = isAvailable ? Color.white : unavailableColor;
				_buttonChange.color = isAvailable ? Color.white : unavailableColor;

				_button.interactable = isAvailable;
			}
		}

		public void OnButtonClicked()
		{
			// An empty slot passes string.Empty as the id, together with true as the second
			// argument.
			var defId = _isSetted ? _currentAchievement.DefId : string.Empty;
			_gui.Show<UIChooseMedalPopupScreen>(GuiScreenType.Dialog).UpdateView(_slotNum, !_isSetted, defId);
		}

		private void OnDestroy()
		{
			_button.onClick.RemoveAllListeners();
		}
	}
}
