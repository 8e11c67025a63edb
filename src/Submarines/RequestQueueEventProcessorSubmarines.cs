/*
 * Turns request-queue events from the base processor into localized message boxes. Dependencies
 * are injected in Start through the shared container after base.Start. Most boxes stay open until
 * dismissed and show an ID. A shared-logic exception also marks a critical error and freezes the
 * request queue, and only the first one shows a box. Connection problems are not shown before the
 * first tutorial step is finished or in battle scenes. Otherwise the earlier connection box is
 * replaced with one that retries right away.
 */
using System;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using UnityEngine;
using UnityDI;
using DraviBex.Localization;
using DraviBex.UI;

namespace Submarines
{
	public class RequestQueueEventProcessorSubmarines : RequestQueueEventProcessor
	{
		[Dependency]
		private TutorialModule _tutorialModule;

		[Dependency]
		private ILocalization _localization;

		[Dependency]
		private RequestQueue _requestQueue;

		[Dependency]
		private Gui _gui;

		protected override void Start()
		{
			base.Start();
			// The [Dependency] fields are only filled from here on; handlers that run earlier see
			// them as null.
			ContainerHolder.Container.BuildUp(this);
		}

		protected override void OnSharedLogicException(string msg)
		{
			// After the first critical error, later shared-logic exceptions are ignored, so one
			// box appears.
			if (_criticalError)
			{
				return;
			}
			_criticalError = true;
			// Freezing stops further requests while the critical error box is shown.
			_requestQueue.Freeze();
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				AutoHide = false,
				ShowID = true,
				Caption = _localization.Get("SystemErrorException"),
				Description = msg
			};
			MessageBoxScreen.Show(messageBoxDef);
		}

		protected override void ShowConnectionProblem()
		{
			// Resolves the tutorial module directly if injection left it null.
			if (_tutorialModule == null)
			{
				_tutorialModule = ContainerHolder.Container.Resolve<TutorialModule>();
			}
			// Players who have not finished the first tutorial step get no connection box.
			if (_tutorialModule != null && !_tutorialModule.IsTutorialCompleted(TutorialType.STEP1_SELECT_SHIP.ToString()))
			{
				return;
			}
			if (Utilities.IsBattleScene())
			{
				return;
			}
			// The previous connection box is closed first, so only one is ever open.
			if (_connectionProblemMessageBox != null)
			{
				_gui.Close(_connectionProblemMessageBox.gameObject);
			}
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				Caption = _localization.Get("SystemConnectionProblemCaption"),
				Description = _localization.Get("SystemConnectionProblemDescription"),
				AutoHide = true,
				ShowID = true,
				ButtonAAction = delegate
				{
					// The retry button asks the queue to reconnect immediately.
					_requestQueue.TryToConnectImmediately();
				},
				ButtonALabel = _localization.Get("SystemConnectionProblemRetry")
			};
			_connectionProblemMessageBox = MessageBoxScreen.Show(messageBoxDef);
		}

		protected override void ShowWrongSessionMessagebox(string code)
		{
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				AutoHide = false,
				ShowID = true,
				Caption = _localization.Get("SystemServerErrorProcessingRequest"),
				Description = _localization.Get("SystemServerErrorWrongSession") + "  " + code
			};
			MessageBoxScreen.Show(messageBoxDef);
		}

		protected override void ShowDefaultCriticalServerError(string message)
		{
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				AutoHide = false,
				ShowID = true,
				Caption = _localization.Get("SystemServerErrorProcessingRequest"),
				Description = message
			};
			MessageBoxScreen.Show(messageBoxDef);
		}

		protected override void ShowMaintenanceMessagebox()
		{
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				AutoHide = false,
				ShowID = true,
				Caption = _localization.Get("SystemServerMaintenanceCaption"),
				Description = _localization.Get("SystemServerMaintenanceDescription")
			};
			MessageBoxScreen.Show(messageBoxDef);
		}

		protected override void ShowNoResponse(Exception exception)
		{
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				AutoHide = false,
				ShowID = true,
				Caption = _localization.Get("SystemErrorNoServerResponse"),
				Description = exception.Message
			};
			MessageBoxScreen.Show(messageBoxDef);
		}

		protected override void HashCheckMismatch(string debugInfo)
		{
            // debugInfo is not shown; the player sees only the localized mismatch text.
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				AutoHide = false,
				ShowID = true,
				Caption = _localization.Get("SystemErrorHashMismatch"),
				Description = _localization.Get("SystemErrorHashMismatchDescription")
			};
			MessageBoxScreen.Show(messageBoxDef);
		}

		protected override void ShowOldVersionAndroid()
		{
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				AutoHide = false,
				ShowID = true,
				Caption = _localization.Get("SystemErrorWrongVersionCaption"),
				Description = _localization.Get("SystemErrorWrongVersionAndroid"),
				ButtonALabel = _localization.Get("SystemErrorWrongVersionUpdate"),
				ButtonAAction = delegate
				{
					// PlatformMarketUri comes from the base class.
					Application.OpenURL(PlatformMarketUri);
				}
			};
			MessageBoxScreen.Show(messageBoxDef);
		}

        protected override void ShowOldVersionIos()
		{
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				AutoHide = false,
				ShowID = true,
				Caption = _localization.Get("SystemErrorWrongVersionCaption"),
				Description = _localization.Get("SystemErrorWrongVersionIos"),
				ButtonALabel = _localization.Get("SystemErrorWrongVersionUpdate"),
				ButtonAAction = delegate
				{
					Application.OpenURL(PlatformMarketUri);
				}
			};
			MessageBoxScreen.Show(messageBoxDef);
		}

		protected override void ShowDefenitionsUpdatedMessage()
		{
            // AutoHide and ShowID are not set here, so MessageBoxDef defaults apply.
            MessageBoxDef messageBoxDef = new MessageBoxDef
			{
				Caption = _localization.Get("SystemDefinitionsUpdateCaption"),
				Description = _localization.Get("SystemDefinitionsUpdateDescription")
			};
			MessageBoxScreen.Show(messageBoxDef);
		}
	}
}
