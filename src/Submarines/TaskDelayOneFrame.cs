/*
 * Finishes the task at the end of the frame in which Run is called, using a coroutine on the
 * injected update provider.
 */
using System.Collections;
using DraviBex.TaskQueueLib;
using DraviBex.Utils;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public class TaskDelayOneFrame : Task
	{
		[Dependency]
		private UpdateProvider _updateProvider;

		public override void Run()
		{
			ContainerHolder.Container.BuildUp(this);

			_updateProvider.StartCoroutine(Finish());
		}

		private IEnumerator Finish()
		{
			yield return new WaitForEndOfFrame();

			OnComplete(this);
		}
	}
}
