/*
 * A filter tab for the submarine tree. On change it tweens its own scale and x position: up to 1.2
 * at x 60 when on, back to 1 at x 75 when off. When enabled it snaps to the same values without
 * tweening, and if it is on it applies its filter string to the tree.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Submarines
{
	public partial class UiTreeToggle : MonoBehaviour
	{
		[SerializeField]
		private UiSubmarineTreeMenuController _tree;
		[SerializeField]
		private string _filter;
		private Toggle _toggle;

		public event Action OnSelected;
		public event Action OnUnselect;

		private void Awake()
		{
			_toggle = GetComponent<Toggle>();
			_toggle.onValueChanged.AddListener(OnToggle);
			// Both tweens last 0.2 seconds; the handlers are added in Awake, so OnToggle relies on
			// Awake having run.
			OnSelected += () => 
			{
				transform.DOScale(1.2f,0.2f);
				transform.DOLocalMoveX(60f,0.2f);
			};
			OnUnselect += () =>
			{
				transform.DOScale(1f,0.2f);
				transform.DOLocalMoveX(75f,0.2f);
			};
		}
		private void OnEnable()
		{
			if (_toggle.isOn)
			{
				transform.localScale = new Vector3(1.2f,1.2f,1.2f);
				transform.localPosition = new Vector3(60f,transform.localPosition.y,transform.localPosition.z);
				// Select is the only call in this class that reaches the tree's filter; OnToggle
				// only plays the tweens.
				Select(true);
				return;
			}
			transform.localScale = new Vector3(1f,1f,1f);
			transform.localPosition = new Vector3(75f,transform.localPosition.y,transform.localPosition.z);
		}
		
		public void Select(bool selected)
		{
			if (!selected)
			{
				return;
			}
			_tree.SetFilter(_filter);
		}

		protected void OnToggle(bool val)
		{
			if (val)
			{
				OnSelected();
				return;
			}
			OnUnselect();
		}

		private void OnDestroy()
		{
			// Removes every listener on the toggle, including any added elsewhere.
			_toggle.onValueChanged.RemoveAllListeners();
		}
	}
}
