/*
 * Renders one consumable item cell: icon, amount, tier badge, faction and rarity backgrounds, and
 * slot-type art. The owner sets SlotType and then calls SetData; SetData reads SlotType, so it
 * must be assigned first. A click on the cell's Button passes the cell to the select action taken
 * from the render data. Selected only toggles the highlight image. The static helpers map a slot
 * type to a cell state and build sprite names from item ids.
 */
using System;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// ReSharper disable CheckNamespace

namespace Submarines
{
	public partial class UiConsumableItem : MonoBehaviour
	{
		[Dependency]
		private DraviBex.UI.SpritesDatabase _spritesDatabase;
		[SerializeField]
		private Image _selectImage;
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private Image _typeImage;
		[SerializeField]
		private Image _tierImage;
		[SerializeField]
		private Image _typeBack;
		[SerializeField]
		private Image _factionBack;
		[SerializeField]
		private Image _rarityBack;
		[SerializeField]
		private TextMeshProUGUI _amountText;
		[SerializeField]
		private List<Sprite> _typeSlotImageStates;
		[SerializeField]
		private List<Sprite> _typeSlotImage;
		[SerializeField]
		private List<Sprite> _factionImageStates;
		[SerializeField]
		private Color _uncommonColor;
		[SerializeField]
		private Color _rareColor;
		[SerializeField]
		private Color _mythicColor;
		/// <summary>
		/// Taken from the same GameObject in Awake, so the prefab needs a Button component.
		/// </summary>
		private Button _button;
		private ConsumableItemRenderData _renderData;
		private Action<UiConsumableItem> _selectAction;
		private ConsumableItemState _currentState;
		private bool _selected;

		public ConsumableItemState State
		{
			get { return _currentState; }
		}

		public ModuleSlotType SlotType { get; set; }
		public string ItemId => _renderData.ItemId;
		public int Tier => _renderData.Tier;
		public bool Loaded => _renderData.Loaded;
		public bool Uncompatible => _renderData.Uncompatible;
		public SubmarineFaction Faction => _renderData.Faction;
		public Sprite Icon => _renderData.Icon;

		/// <summary>
		/// The setter also shows or hides the highlight; reading it has no side effects.
		/// </summary>
		public bool Selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
				_selectImage.gameObject.SetActive(_selected);
			}
		}

		private void Awake()
		{
			// The handler is bound after injection; RemoveAllListeners first makes sure
			// OnItemClick is the only listener.
			_button = gameObject.GetComponent<Button>();
			ContainerHolder.Container.BuildUp(this);
			_button.onClick.RemoveAllListeners();
			_button.onClick.AddListener(OnItemClick);
		}
		
		private void OnItemClick()
		{
			if (_selectAction != null)
			{
				_selectAction(this);
			}
		}

		private void OnDestroy()
		{
			_button.onClick.RemoveAllListeners();
		}

		/// <summary>
		/// Resets the icon insets and full alpha first, so a reused cell does not keep an earlier
		/// state's layout. Lock then shrinks the icon and dims it to 20% alpha. Module shifts the
		/// icon and shows the type image, which every other state hides.
		/// </summary>
		private void SetState(ConsumableItemState state, Sprite icon)
		{
			_icon.rectTransform.offsetMin = new Vector2(10, 20);
			_icon.rectTransform.offsetMax = new Vector2(-12, -25);
			_icon.color = new Color(1, 1, 1, 1);
			_currentState = state;
			if (_typeImage != null)
			{
				_typeImage.gameObject.SetActive(false);
			}
			if (_currentState == ConsumableItemState.Lock)
			{
				_icon.rectTransform.offsetMin = new Vector2(25, 30);
				_icon.rectTransform.offsetMax = new Vector2(-27, -20);
				_icon.color = new Color(1, 1, 1, 0.2f);
			}
			if (_currentState == ConsumableItemState.Module)
			{
				_icon.rectTransform.offsetMin = new Vector2(60, 20);
				_icon.rectTransform.offsetMax = new Vector2(-10,-70);
				if (_typeImage != null)
				{
					_typeImage.gameObject.SetActive(true);
				}
			}
			_icon.sprite = icon;
		}

		/// <summary>
		/// Zero hides the badge; any other value loads a sprite by name, e.g. tier 3 loads "rar_3".
		/// </summary>
		private void SetTier(int count)
		{
			if (_tierImage == null)
				return;
			if (count!=0)
			{
				_tierImage.gameObject.SetActive(true);
				_tierImage.sprite = _spritesDatabase.GetSprite("rar_"+ count);
			}
			else
			{
				_tierImage.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// The amount text is shown only for counts above zero; zero or negative counts hide it.
		/// </summary>
		private void SetCount(int count)
		{
			if (_amountText == null)
				return;
			_amountText.enabled = false;
			if (count>0)
			{
				_amountText.enabled = true;
				_amountText.text = count.ToString();
			}
		}

		/// <summary>
		/// The list is indexed by type: 0 Module, 1 Torpedo, 2 Emblem. Other types use index 0. A
		/// missing or null entry keeps the current sprite.
		/// </summary>
		private void SetTypeBkg(ModuleSlotType type)
		{
			if (_typeBack == null || _typeSlotImageStates == null)
			{
				return;
			}
			switch  (type)
			{
				case ModuleSlotType.Module:
					if (_typeSlotImageStates.Count > 0 && _typeSlotImageStates[0] != null)
					{
						_typeBack.sprite = _typeSlotImageStates[0];
					}
					break;
				case ModuleSlotType.Torpedo:
					if (_typeSlotImageStates.Count > 1 && _typeSlotImageStates[1] != null)
					{
						_typeBack.sprite = _typeSlotImageStates[1];
					}
					break;
				case ModuleSlotType.Emblem:
       				if (_typeSlotImageStates.Count >2 && _typeSlotImageStates[2] != null)
       				{
       					_typeBack.sprite = _typeSlotImageStates[2];
       				}
       				break;
				default:
					if (_typeSlotImageStates.Count > 0 && _typeSlotImageStates[0] != null)
					{
						_typeBack.sprite = _typeSlotImageStates[0];
					}
					break;
			}
		}

		/// <summary>
		/// Same index scheme as SetTypeBkg, applied to the type icon list.
		/// </summary>
		private void SetTypeImage(ModuleSlotType type)
		{
			if (_typeImage == null || _typeSlotImage == null)
			{
				return;
			}
			switch (type)
			{
				case ModuleSlotType.Module:
					if (_typeSlotImage.Count > 0 && _typeSlotImage[0] != null)
					{
						_typeImage.sprite = _typeSlotImage[0];
					}
					break;
				case ModuleSlotType.Torpedo:
					if (_typeSlotImage.Count > 1 && _typeSlotImage[1] != null)
					{
						_typeImage.sprite = _typeSlotImage[1];
					}
					break;
				case ModuleSlotType.Emblem:
					if (_typeSlotImage.Count > 2 && _typeSlotImage[2] != null)
					{
						_typeImage.sprite = _typeSlotImage[2];
					}
					break;
				default:
					if (_typeSlotImage.Count > 0 && _typeSlotImage[0] != null)
					{
						_typeImage.sprite = _typeSlotImage[0];
					}
					break;
			}
		}

		/// <summary>
		/// League uses index 1 and every other faction uses index 0; a missing entry leaves the
		/// sprite unchanged.
		/// </summary>
		private void SetFractionBkg(SubmarineFaction name)
		{
			if (_factionBack == null|| _factionImageStates == null)
			{
				return;
			}
			if (name == SubmarineFaction.League)
			{
				if (_factionImageStates.Count > 1 && _factionImageStates[1] != null)
				{
					_factionBack.sprite = (_factionImageStates [1]);
				}
			}
			else
			{
				if (_factionImageStates.Count > 0 && _factionImageStates[0] != null)
				{
					_factionBack.sprite = (_factionImageStates[0]);
				}
			}
		}
		
		/// <summary>
		/// Common becomes fully transparent, and any rarity not listed stays white.
		/// </summary>
		private void SetRarityColor(ConsumableModuleRarity rarity)
		{
			if (_rarityBack == null) return;
			var color = Color.white;
			switch (rarity)
			{
				case ConsumableModuleRarity.Common:
					color = Color.clear;
					break;
				case ConsumableModuleRarity.Uncommon:
					color = _uncommonColor;
					break;
				case ConsumableModuleRarity.Rare:
					color = _rareColor;
					break;
				case ConsumableModuleRarity.Mythic:
					color = _mythicColor;
					break;
			}
			_rarityBack.color = color;
		}
		
		/// <summary>
		/// Applies every visual from the render data. The selection callback is also replaced, so a
		/// click reports to the latest owner.
		/// </summary>
		public void SetData(ConsumableItemRenderData renderData)
		{
			_renderData = renderData;
			_selectAction = _renderData.SelectAction;
			SetCount(_renderData.Amount);
			SetTier(_renderData.Tier);
			SetState(_renderData.State, _renderData.Icon);
			SetFractionBkg(_renderData.Faction);
			SetRarityColor(_renderData.Rarity);
			SetTypeBkg(SlotType);
			SetTypeImage(SlotType);
		}
		
		/// <summary>
		/// Unmatched slot types fall back to Module.
		/// </summary>
		public static ConsumableItemState GetStateByModuleType(ModuleSlotType type)
		{
			switch (type)
			{
				case ModuleSlotType.Emblem:
					return ConsumableItemState.Emblem;
				case ModuleSlotType.Torpedo:
					return ConsumableItemState.Torpedo;
				case ModuleSlotType.Module:
					return ConsumableItemState.Module;
			}
			return ConsumableItemState.Module;
		}
		
		/// <summary>
		/// Emblem ids containing "league" get "_ui" appended. Other emblem, torpedo and module ids
		/// lose their last two characters, e.g. "abc12" becomes "abc". Ids shorter than two
		/// characters make Remove throw ArgumentOutOfRangeException. Other slot types return an
		/// empty string.
		/// </summary>
		public static string GetSpriteName(string id, ModuleSlotType type)
		{
			switch (type) 
			{
				case ModuleSlotType.Emblem:
					if (id.Contains("league"))
					{
						return id + "_ui";
					}
					return id.Remove(id.Length - 2, 2);
				case ModuleSlotType.Torpedo:
					return id.Remove(id.Length - 2, 2);
				case ModuleSlotType.Module:
					return id.Remove(id.Length - 2, 2);
			}
			return string.Empty;
		}
	}
}
