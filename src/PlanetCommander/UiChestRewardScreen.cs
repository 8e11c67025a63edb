/*
 * A reward popup. On enable it destroys whatever views the container holds. SetData adds a view
 * built by the visualizer for the given reward and style. Either a left mouse press anywhere or
 * the close button closes the screen through Gui.
 */
using DraviBex.SharedLogic.Adapters;
using DraviBex.SharedLogic.Configs;
using DraviBex.SharedLogic.Modules;
using DraviBex.Chests;
using DraviBex.UI;
using UnityDI;
using UnityEngine;
using DraviBex.SharedLogic.Module;
using DraviBex.ServerCommands;
using Submarines;
using I2.Loc;
using TMPro;

namespace PlanetCommander
{
	public partial class UiChestRewardScreen : MonoBehaviour
	{
		[Dependency]
		private Gui _gui;
		[Dependency]
		private ChestsRewardVisualizer _rewardVisualizer;
		[SerializeField]
		private string _style;
		[SerializeField]
		private RectTransform _rewardContainer;

		void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		private void OnEnable()
		{
			ClearItemsContainer();
		}

		public void SetData(ChestsRewardDef rewardDef)
		{
			// The visualizer is resolved again on every call rather than relying on the injected
			// field.
			_rewardVisualizer = ContainerHolder.Container.Resolve<ChestsRewardVisualizer>();

			var rewardView = _rewardVisualizer.GetRewardView(rewardDef, _style);
			_rewardContainer.AddChild(rewardView.transform);
		}

        void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				_gui.Close(gameObject);
			}
		}

		public void OnCloseRewardBauton()
		{
			_gui.Close(gameObject);
		}


		private void ClearItemsContainer()
		{
			foreach (Transform child in _rewardContainer.transform)
			{
				Destroy(child.gameObject);
			}
		}

	}
}
