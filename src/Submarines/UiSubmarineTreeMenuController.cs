/*
 * Drives a submarine tree screen. On Start it indexes every child submarine item by definition id
 * and gives each child locker its two end items so it can color itself. Clicking an item opens the
 * buy menu for that item and the current slot, loads the model into customization, reports it to
 * the locker module and raises SubmarineShown. SetFilter shows only the items of one faction or
 * boat type. The UpdateLockers coroutine rebuilds the link images between items, choosing a
 * horizontal, vertical or diagonal prefab from the direction between them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DraviBex.ServerShared;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
namespace Submarines
{
	public partial class UiSubmarineTreeMenuController : UiMenuBaseController
	{
		[Dependency]
		private Definitions _definitions;
		[Dependency]
		private LockerModule _lockerModule;
		[Dependency]
		private SubmarineCustomizationBehaviour _customizationBehaviour;
		[SerializeField]
		private Transform _content;
		[SerializeField]
		private Image _linkHorizontal;
		[SerializeField]
		private Image _linkVertical;
		[SerializeField]
		private Image _linkDiagonal;
		[SerializeField]
		private Sprite _linkActive;
		[SerializeField]
		private Sprite _linkInactive;
		/// <summary>
		/// Passed to the buy menu; SetSlotIndex must set it before an item is clicked.
		/// </summary>
		private int _slotIndex;
		public event Action<string> SubmarineShown;

		private Dictionary<string, UiSubmarineItem> _activeItems = new Dictionary<string, UiSubmarineItem>();
		private List<UiTreeLockerItem> _lockers = new List<UiTreeLockerItem>();
		private List<Image> _links = new List<Image>();
		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			foreach (UiSubmarineItem value in GetComponentsInChildren<UiSubmarineItem>())
			{
				// Dictionary.Add throws on a duplicate definition id among child items.
				_activeItems.Add(value.Def.Id, value);
			}

			_lockers = GetComponentsInChildren<UiTreeLockerItem>().ToList();
			SetViewLockers();
		}

		/// <summary>
		/// Each locker links the item named by its LockDefId to the item whose LockerTagId is its
		/// Tag; a missing one throws.
		/// </summary>
		private void SetViewLockers()
		{
			foreach (UiTreeLockerItem locker in _lockers)
			{
				UiSubmarineItem from = _activeItems[locker.Def.LockDefId];
				UiSubmarineItem to = _activeItems.Values.First(x => x.Def.LockerTagId == locker.Def.Tag);
				locker.SetView(from, to);
			}
		}

		public void SetSlotIndex(int slotIndex)
		{
			_slotIndex = slotIndex;
		}

		public void OnClickSubmarineItem(UiSubmarineItem item)
		{
			UiBuySubmarineMenuController uiBuySubmarineMenuController = _gui.Show<UiBuySubmarineMenuController>();
			uiBuySubmarineMenuController.SetSubmarine(item.State, item.Def.Id, _slotIndex, false);
			// After a purchase the buy menu calls back, which goes back and closes this tree.
			uiBuySubmarineMenuController.OnBuySubmarineAction = OnBuySubmarine;
			_customizationBehaviour.LoadSubmarine(item.Def.Id);
			SharedLogicCommand.LockerModule.OnSubmarineShown(item.Def.Id);
			if (SubmarineShown != null)
			{
				SubmarineShown(item.Def.Id);
			}
		}

		public void SetFilter(string filter)
		{
			List<UiSubmarineItem> items = _activeItems.Values.ToList();
			// "west" and "east" filter by faction, "heavy" and "light" by boat type; any other
			// string, null included, shows every item.
			List<UiSubmarineItem> shown = ((filter == "west") ? items.FindAll((UiSubmarineItem a) => a.Def.Faction == SubmarineFaction.West) : ((filter != "east") ? ((filter != "heavy") ? ((filter != "light") ? items : items.FindAll((UiSubmarineItem a) => a.Def.BoatType == SubmarineType.Light)) : items.FindAll((UiSubmarineItem a) => a.Def.BoatType == SubmarineType.Heavy)) : items.FindAll((UiSubmarineItem a) => a.Def.Faction == SubmarineFaction.East)));
			// Every item is hidden first, so only the matched ones end up visible.
			foreach (KeyValuePair<string, UiSubmarineItem> activeItem in _activeItems)
			{
				activeItem.Value.SetActiveView(active: false);
			}
			foreach (UiSubmarineItem item in shown)
			{
				_activeItems[item.Def.Id].SetActiveView(active: true);
			}
		}

		public void OnBuySubmarine()
		{
			_gui.GoBack();
			_gui.Close(base.gameObject);
		}

		private IEnumerator UpdateLockers()
		{
			// Item rects are read only after the frame has finished, once layout has placed them.
			yield return new WaitForEndOfFrame();
			// Earlier links are destroyed so repeated runs do not pile up images.
			while (_links.Count > 0)
			{
				UnityEngine.Object.Destroy(_links[0].gameObject);
				_links.RemoveAt(0);
			}
			foreach (KeyValuePair<string, UiSubmarineItem> activeItem in _activeItems)
			{
				List<LockerDef> list = _definitions.LockerDefs.FindAll((LockerDef x) => x.Tag == activeItem.Value.Def.LockerTagId);
				if (list.Count <= 0)
				{
					continue;
				}
				foreach (LockerDef item in list)
				{
					// Throws KeyNotFoundException if the lock definition's source id is not an
					// item in this tree.
					UiSubmarineItem from = _activeItems[item.LockDefId];
					Image image = DrawLine(from, activeItem.Value);
					if (image != null)
					{
						image.gameObject.SetActive(value: true);
					}
					// Overrides the color set in GetLinkView: white while the locker group is
					// locked, green otherwise.
					CheckLockLine(image, item.Tag);
					_links.Add(image);
				}
			}
		}

		private float GetOffsetX(UiSubmarineItem from, Image link)
		{
			return (from.Rect.rect.width + link.GetComponent<RectTransform>().rect.width) / 2f;
		}

		private float GetOffsetY(UiSubmarineItem from, Image link)
		{
			return (from.Rect.rect.height + link.GetComponent<RectTransform>().rect.height) / 2f;
		}

		private Image DrawLine(UiSubmarineItem from, UiSubmarineItem to)
		{
			// The branches below compare the normalized direction to ±1, so only exact axis
			// directions count as straight. Target at (100, 0) from (0, 0) gives (1, 0) and is
			// horizontal. At (100, 50) it gives (0.89, 0.45) and is diagonal up. Any other
			// direction with y not above zero, straight left included, takes the last branch.
			Vector3 vector = to.transform.TransformPoint(to.Rect.rect.position) - from.transform.TransformPoint(from.Rect.rect.position);
			vector = vector.normalized;
			Image image = null;
			Vector3 localPosition = Vector3.zero;
			if (vector.x >= 1f)
			{
				image = GetLinkView(_linkHorizontal, from, to);
				localPosition = image.transform.localPosition;
				localPosition.x += GetOffsetX(from, image);
				image.transform.localPosition = localPosition;
				return image;
			}
			if (vector.y >= 1f)
			{
				image = GetLinkView(_linkVertical, from, to);
				localPosition = image.transform.localPosition;
				localPosition.y += GetOffsetY(from, image);
				image.transform.localPosition = localPosition;
				return image;
			}
			if (vector.y <= -1f)
			{
				image = GetLinkView(_linkVertical, from, to);
				// Mirrors the vertical link horizontally so it points downward.
				image.transform.localScale = new Vector3(-1f, 1f);
				localPosition = image.transform.localPosition;
				localPosition.y -= GetOffsetY(from, image);
				image.transform.localPosition = localPosition;
				return image;
			}
			if (vector.y > 0f)
			{
				image = GetLinkView(_linkDiagonal, from, to);
				localPosition = image.transform.localPosition;
				localPosition.x += GetOffsetX(from, image);
				localPosition.y += GetOffsetY(from, image);
				image.transform.localPosition = localPosition;
				return image;
			}
			image = GetLinkView(_linkDiagonal, from, to);
			Quaternion rotation = image.transform.rotation;
			// Negating the z part of a rotation about Z alone turns it by the opposite angle,
			// mirroring the diagonal downward.
			rotation.z = -rotation.z;
			image.transform.rotation = rotation;
			localPosition = image.transform.localPosition;
			localPosition.x += GetOffsetX(from, image);
			localPosition.y -= GetOffsetY(from, image);
			image.transform.localPosition = localPosition;
			return image;
		}

		private Image GetLinkView(Image linkImage, UiSubmarineItem from, UiSubmarineItem to)
		{
			Vector3 vector = to.transform.TransformPoint(to.Rect.rect.position) - from.transform.TransformPoint(from.Rect.rect.position);
			// Each link starts at the source item's position and takes the target's color; its
			// width is the raw x distance between the two rect corners.
			Image image = UnityEngine.Object.Instantiate(linkImage, _content);
			image.transform.position = from.transform.position;
			image.color = to.CurrentColor;
			(image.transform as RectTransform).sizeDelta = new Vector2(vector.x, (image.transform as RectTransform).rect.height);
			// The inactive sprite is used only when both ends are locked.
			image.sprite = ((to.State == SubmarineStoreState.Locked && from.State == SubmarineStoreState.Locked) ? _linkInactive : _linkActive);
			return image;
		}

		private void CheckLockLine(Image line, string lockerGroupId)
		{
			bool isLocked = _lockerModule.IsLocked(lockerGroupId);
			line.color = (isLocked ? Color.white : Color.green);
		}
	}
}
