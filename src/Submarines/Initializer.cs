/*
 * Before the first scene loads, builds and starts a queue of startup tasks, but only when the
 * active scene name contains "hangar" or "initScene". Both handlers are subscribed before
 * RunQueue, so completion and failure are always observed. Completion sets InitCompleted and
 * raises OnInitComplete. Failure only logs the exception message, so InitCompleted stays false and
 * OnInitComplete subscribers are not called.
 */
using System;
using DesertWars;
using LanlaLor;
using DraviBex;
using DraviBex.TaskQueueLib;
using DraviBex.UI;
using DraviBex.UniversalSerializer;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using Task = DraviBex.TaskQueueLib.Task;

namespace Submarines
{
	public class Initializer
	{
		/// <summary>
		/// Static, so it is shared by the whole process and is reachable before any Initializer
		/// instance exists.
		/// </summary>
		private static TaskQueue _taskQueue = new TaskQueue();

		public static bool InitCompleted { get; private set; }

		public static Initializer Instance { get; private set; }

		/// <summary>
		/// The empty default delegate keeps the invocation in TaskQueueOnOnQueueComplete from
		/// throwing when nobody has subscribed.
		/// </summary>
		public static event Action OnInitComplete = delegate
		{
		};

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		public static void InitOnLevelLoad()
		{
			Debug.Log("Initializer");
			// String.Contains is case-sensitive, so a scene named "Hangar" does not start
			// initialization.
			if (SceneManager.GetActiveScene().name.Contains("hangar") || SceneManager.GetActiveScene().name.Contains("initScene"))
			{
				// A sleep timeout of -1 keeps the screen from dimming or sleeping while the game
				// runs.
				Screen.sleepTimeout = -1;
				Application.targetFrameRate = 30;
				// Failed Unity assertions now throw exceptions instead of only logging, so they
				// can surface as task failures.
				Assert.raiseExceptions = true;
				DebugParameters.Initialize();
				_taskQueue.OnQueueComplete += TaskQueueOnOnQueueComplete;
				_taskQueue.OnQueueFailed += TaskQueueOnOnQueueFailed;
				_taskQueue.AddTask(new TaskInitMessagePack());
				_taskQueue.AddTask(new TaskInitDependencyInjection());
				_taskQueue.AddTask(new TaskAskForPermissions());
				_taskQueue.AddTask(new TaskSetupSerialization());
				_taskQueue.AddTask(new TaskInitGameStatistics());
				_taskQueue.AddTask(new TaskLoadConfig());
				_taskQueue.AddTask(new TaskCreateImmortal(typeof(RequestQueueEventProcessorSubmarines), true));
				_taskQueue.AddTask(new TaskInitUserProfile());
				_taskQueue.AddTask(new TaskStateMigration());
				_taskQueue.AddTask(new TaskDelayOneFrame());
				_taskQueue.AddTask(new TaskCreateImmortal(typeof(DebugSendFeedback), false));
				_taskQueue.AddTask(new TaskCreateImmortal(typeof(FreezeChecker), false));
				_taskQueue.AddTask(new TaskCreateImmortal(typeof(ErrorsHandler), false));
				_taskQueue.AddTask(new TaskCreateImmortal(typeof(MenuLoadedTracker), false));
				_taskQueue.AddTask(new TaskCreateImmortal(typeof(DebugShowQuests), false));
				_taskQueue.AddTask(new TaskInitScene());
				_taskQueue.AddTask(new TaskShowAgreementPopup());
				_taskQueue.RunQueue();
			}
		}

		/// <summary>
		/// Only the message is logged; the failing task and the stack trace are dropped.
		/// </summary>
		private static void TaskQueueOnOnQueueFailed(Task task, Exception exception)
		{
			Debug.LogError("Initialization failed: " + exception.Message);
		}

		private static void TaskQueueOnOnQueueComplete()
		{
			InitCompleted = true;
			OnInitComplete();
		}
	}
}
