/*
 * Checks shared infrastructure: how the DI Container treats each registration kind, that TaskQueue
 * runs tasks in order and halts on the first task that throws, and how CommandProcessor forms
 * command ids and handles an unknown one. ActionTask wraps a delegate as a Task for the queue
 * test. Service, Base, Client and Probe are empty or near-empty types that exist only to be
 * registered and resolved.
 */
using System;
using System.Collections.Generic;
using DraviBex.SharedLogicClient;
using DraviBex.TaskQueueLib;
using DraviBex.UniversalSerializer;
using S;
using Submarines;
using UnityDI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs the delegate and only then calls OnComplete. If the delegate throws, completion is
    /// never reported and the exception leaves Run, which is what the queue test relies on.
    /// </summary>
    public class ActionTask : Task
    {
        private readonly Action _action;

        public ActionTask(Action action)
        {
            _action = action;
        }

        public override void Run()
        {
            _action();
            OnComplete(this);
        }
    }

    public class RuleTests
    {
        private class Service
        {
        }

        private class Base
        {
            /// <summary>
            /// A private injected field on a base class: resolving Client through Base checks that
            /// injection reaches inherited private fields.
            /// </summary>
            [Dependency]
            private Service _inherited;

            public Service Inherited => _inherited;
        }

        private class Client : Base
        {
        }

        private class Probe : MonoBehaviour
        {
        }

        [Fact]
        public void ContainerFollowsItsRegistrationKinds()
        {
            using (new GameRun())
            {
                // IgnoreResolveErrors makes an unregistered type resolve to null instead of
                // throwing, unlike the bare container in the next test.
                var container = new Container { IgnoreResolveErrors = true };
                var made = 0;
                // A custom factory is not called at registration and is called again on every
                // resolve: two resolves give made == 2.
                container.RegisterCustom(() => { made++; return new Client(); });
                Assert.Equal(0, made);
                container.Resolve<Client>();
                container.Resolve<Client>();
                Assert.Equal(2, made);

                Assert.Null(container.Resolve<Base>());

                container.RegisterSingleton<Service>();
                // A singleton mapping returns the same Client on each resolve, and its injected
                // Service is the registered Service singleton.
                container.RegisterSingleton<Base, Client>();
                var client = container.Resolve<Base>();
                Assert.Same(client, container.Resolve<Base>());
                Assert.Same(container.Resolve<Service>(), client.Inherited);

                container.RegisterUnitySingleton<Probe>();
                var created = container.Resolve<Probe>();
                // The Unity singleton must survive loading another scene: the same component comes
                // back and its GameObject still exists.
                UnityEngine.SceneManagement.SceneManager.LoadScene("level1");
                GameRun.Steps(1);
                Assert.Same(created, container.Resolve<Probe>());
                Assert.NotNull(created.gameObject);

                container.RegisterUnityScriptableObject<PlanetCommanderConfig>();
                Assert.Equal("127.0.0.1", container.Resolve<PlanetCommanderConfig>().ChatServerAddress);
            }
        }

        [Fact]
        public void AUnitySingletonIsTheScenesObjectWhereOneExists()
        {
            using (new GameRun())
            {
                var inScene = new GameObject("scene").AddComponent<Probe>();
                var container = new Container();
                container.RegisterUnitySingleton<Probe>();

                Assert.Same(inScene, container.Resolve<Probe>());
                // Without IgnoreResolveErrors, resolving an unregistered type throws
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => container.Resolve<Service>());
            }
        }

        [Fact]
        public void QueueRunsTasksInOrderAndStopsAtAThrowingTask()
        {
            var order = new List<int>();
            var queue = new TaskQueue();
            var completed = false;
            Task failedTask = null;
            queue.OnQueueComplete += () => completed = true;
            queue.OnQueueFailed += (task, exception) => failedTask = task;
            queue.AddTask(new ActionTask(() => order.Add(1)));
            var throwing = new ActionTask(() => throw new InvalidOperationException("broken"));
            queue.AddTask(throwing);
            queue.AddTask(new ActionTask(() => order.Add(3)));

            // Only task 1 runs. The failure handler receives the throwing task, task 3 never runs
            // and OnQueueComplete is never raised.
            queue.RunQueue();

            Assert.Equal(new[] { 1 }, order);
            Assert.Same(throwing, failedTask);
            Assert.False(completed);
        }

        [Fact]
        public void CommandIdsAreTheCrcOfTheModuleAndMethodAndAnUnknownIdRunsNothing()
        {
            // The ids for two command names are pinned to fixed values, so any change in how ids
            // are formed fails here.
            Assert.Equal(1087528472, CommandProcessor.CommandId("AchievementsModule_EquipAchievement"));
            Assert.Equal(836257653, CommandProcessor.CommandId("PlayerIdentity_GenerateSecret"));

            using (new GameRun())
            {
                // MessagePack and the serialization setup task are initialized before a
                // CommandContainer is serialized. Id 1 is assumed to match no command, and
                // executing it must return false.
                MessagePack.MessagePackInitializer.Initialize();
                new TaskSetupSerialization().Run();
                var processor = new GameObject("processor").AddComponent<CommandProcessor>();
                var unknown = Serializer.Serialize(new CommandContainer { CommandId = 1, CommandData = new byte[0] });

                Assert.False(processor.ExecuteCommand<bool>(unknown));
            }
        }
    }
}
