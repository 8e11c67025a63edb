/*
 * Asks the user for Android external-storage write permission and completes the task only once it
 * is granted. If the permission is missing, AskForSave shows a prompt whose button starts the
 * HandleResult coroutine and issues the system request. HandleResult waits briefly, rechecks, and
 * on denial shows a dialog whose buttons either quit the application or restart the same
 * coroutine, so the cycle repeats until permission is granted.
 */
using DraviBex.TaskQueueLib;
using DraviBex.UI;
using DraviBex.Utils;
using UnityDI;
using UnityEngine;
using UnityEngine.Android;
using I2.Loc;

namespace Submarines
{
	public class TaskAskForPermissions : Task
	{
		[Dependency]
		private UpdateProvider _updateProvider;

		[Dependency]
		private Gui _gui;

		/// <summary>
		/// True while a request is pending; HandleResult's wait loop runs only while it is set and
		/// clears it afterward.
		/// </summary>
		private bool _requesting;

		public override void Run()
		{
			// Injection must come first, because _updateProvider is used by every path that starts
			// HandleResult.
			ContainerHolder.Container.BuildUp(this);

			AskForSave();
		}

		public void AskForSave()
		{
			if (!Permission.HasUserAuthorizedPermission(Permission.ExternalStorageWrite))
			{
				MessageBoxScreen.Show(
					new MessageBoxDef
					{
						Caption = ScriptLocalization.Get("NewPermisions_header"),
						Description = ScriptLocalization.Get("NewPermisions_text"),
						ButtonALabel = ScriptLocalization.Get("OK"),
						ButtonAAction = () =>
						{
							_requesting = true;
							_updateProvider.StartCoroutine(HandleResult());

							Permission.RequestUserPermission(Permission.ExternalStorageWrite);
						}
					});
			}
			else
			{
				OnComplete(this);
			}
		}

		private System.Collections.IEnumerator HandleResult()
		{
			// Seconds of unscaled time to wait before reading the result; at 60 fps each pass
			// subtracts about 0.017, so the loop ends after roughly 60 frames.
			var waitTime = 1f;

			while (_requesting && waitTime > 0)
			{
				waitTime -= Time.unscaledDeltaTime;
				yield return new WaitForEndOfFrame();
			}

			_requesting = false;

			if (Permission.HasUserAuthorizedPermission(Permission.ExternalStorageWrite))
			{
				Debug.Log("Granted");
				OnComplete(this);
			}
			else
			{
				Debug.Log("Denied");

				// A false answer after a denial means Android will no longer show the request
				// dialog, so the user is offered app settings instead of a retry.
				if (AndroidPermissionsManager.ShouldShowRequestPermission(Permission.ExternalStorageWrite))
				{
					SaveSystemDisabled();
				}
				else
				{
					SaveSystemDisabledTotally();
				}
			}
		}

		private void SaveSystemDisabledTotally()
		{
			MessageBoxScreen.Show(
				new MessageBoxDef
				{
					Caption = ScriptLocalization.Get("NewPermisions_denied_header"),
					Description = ScriptLocalization.Get("NewPermisions_dontask_text"),
					ButtonALabel = ScriptLocalization.Get("NewPermisions_denied_close"),
					ButtonAAction = () =>
					{
						Application.Quit();
					},
					ButtonBLabel = ScriptLocalization.Get("NewPermisions_dontask_open"),
					ButtonBAction = () =>
					{
						_requesting = true;
						_updateProvider.StartCoroutine(HandleResult());

						AndroidPermissionsManager.GoToAppSettings();
					}
				});
		}

		private void SaveSystemDisabled()
		{
			MessageBoxScreen.Show(
				new MessageBoxDef
				{
					Caption = ScriptLocalization.Get("NewPermisions_denied_header"),
					Description = ScriptLocalization.Get("NewPermisions_denied_text"),
					ButtonALabel = ScriptLocalization.Get("NewPermisions_denied_close"),
					ButtonAAction = () =>
					{
						Application.Quit();
					},
					ButtonBLabel = ScriptLocalization.Get("NewPermisions_denied_retry"),
					ButtonBAction = () =>
					{
						_requesting = true;
						_updateProvider.StartCoroutine(HandleResult());

						Permission.RequestUserPermission(Permission.ExternalStorageWrite);
					}
				});
		}
	}
}
