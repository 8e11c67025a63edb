/*
 * Colors one lock connector of the submarine tree by the purchase state of the two items it joins.
 * Awake injects definitions and finds the lock definition whose tag equals the serialized id. The
 * tree controller reads Def to pick the two items, then calls SetView.
 */
using System.Linq;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
namespace Submarines
{
	public partial class UiTreeLockerItem : MonoBehaviour
	{
		[Dependency]
		private DraviBex.SharedLogic.Definitions _definitions;
		[SerializeField]
		private string _lockerId;
		[SerializeField]
		private System.Collections.Generic.List<Image> _lockersImage = new System.Collections.Generic.List<Image>();
		[SerializeField]
		private Color _lockerColor;
		[SerializeField]
		private Color _hasColor;
		[SerializeField]
		private Color _defoultColor;
		private LockerDef _def;

		public LockerDef Def
		{
			get
			{
				return _def;
			}
		}
		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
			// Stays null when no lock definition has this tag.
			_def = _definitions.LockerDefs.FirstOrDefault((LockerDef a) => a.Tag == _lockerId);
		}

		public void SetView(UiSubmarineItem from, UiSubmarineItem to)
		{
			// Each call appends the target item's arrow so it is colored along with the serialized
			// images.
			if (to._arrow != null)
			{
				_lockersImage.Add(to._arrow);
			}
			// Both ends Locked gives the locker color; both Unlocked or Bought gives the owned
			// color; any mixed pair gives the default color.
			Color color = ((to.State == SubmarineStoreState.Locked && from.State == SubmarineStoreState.Locked) ? _lockerColor : (((to.State == SubmarineStoreState.Unlocked || to.State == SubmarineStoreState.Bought) && (from.State == SubmarineStoreState.Unlocked || from.State == SubmarineStoreState.Bought)) ? _hasColor : _defoultColor));
			SetColor(color);
		}

		private void SetColor(Color color)
		{
			foreach (Image item in _lockersImage)
			{
				// Destroyed or unset images are skipped.
				if (item != null)
				{
					item.color = color;
				}
			}
		}
	}
}
