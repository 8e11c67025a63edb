/*
 * Routes the request queue's error events and the command processor's exceptions to views that a
 * subclass supplies. Start resolves both services from the container and subscribes each event to
 * one abstract handler. OnDestroy removes the same handlers and clears the fields. Only the
 * old-client-version event is handled here, by choosing the iOS or Android view from the runtime
 * platform.
 */
using System;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using UnityDI;
using UnityEngine;

namespace DraviBex.ServerClientUtils
{
    /// <summary>
    /// Shows the game's answer to each kind of request-queue error and to a command that throws;
    /// the game overrides the views.
    /// </summary>
    public abstract class RequestQueueEventProcessor : MonoBehaviour
    {
        protected bool _criticalError;
        protected GenericMessageBoxView _connectionProblemMessageBox;

        protected string PlatformMarketUri = "";

        private RequestQueue _queue;
        private CommandProcessor _commandProcessor;

        /// <summary>
        /// Either service may resolve to null, which leaves its events unsubscribed and its field
        /// null, so OnDestroy skips it. An override must call this base method, or no event reaches
        /// the handlers.
        /// </summary>
        protected virtual void Start()
        {
            _queue = ContainerHolder.Container.Resolve<RequestQueue>();
            if (_queue != null)
            {
                _queue.ConnectionProblem += ShowConnectionProblem;
                _queue.NoResponse += ShowNoResponse;
                _queue.WrongSession += ShowWrongSessionMessagebox;
                _queue.Maintenance += ShowMaintenanceMessagebox;
                _queue.OldClientVersion += ShowOldVersion;
                _queue.DefinitionsUpdated += ShowDefenitionsUpdatedMessage;
                _queue.HashMismatch += HashCheckMismatch;
                _queue.CriticalError += ShowDefaultCriticalServerError;
            }
            _commandProcessor = ContainerHolder.Container.Resolve<CommandProcessor>();
            if (_commandProcessor != null)
            {
                _commandProcessor.SharedLogicException += OnSharedLogicException;
            }
        }

        /// <summary>
        /// Removes the same handlers that Start added, so a queue or processor that outlives this
        /// component no longer calls into it. An override must call this base method.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (_queue != null)
            {
                _queue.ConnectionProblem -= ShowConnectionProblem;
                _queue.NoResponse -= ShowNoResponse;
                _queue.WrongSession -= ShowWrongSessionMessagebox;
                _queue.Maintenance -= ShowMaintenanceMessagebox;
                _queue.OldClientVersion -= ShowOldVersion;
                _queue.DefinitionsUpdated -= ShowDefenitionsUpdatedMessage;
                _queue.HashMismatch -= HashCheckMismatch;
                _queue.CriticalError -= ShowDefaultCriticalServerError;
                // With the field cleared, a second call does nothing.
                _queue = null;
            }
            if (!ReferenceEquals(_commandProcessor, null))
            {
                _commandProcessor.SharedLogicException -= OnSharedLogicException;
                _commandProcessor = null;
            }
        }

        /// <summary>
        /// Only IPhonePlayer gets the iOS view; every other platform, the editor included, gets the
        /// Android one.
        /// </summary>
        private void ShowOldVersion()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                ShowOldVersionIos();
            }
            else
            {
                ShowOldVersionAndroid();
            }
        }

        /// <summary>
        /// Called for each exception the command processor reports, with its message text.
        /// </summary>
        protected abstract void OnSharedLogicException(string msg);

        protected abstract void ShowConnectionProblem();

        protected abstract void ShowWrongSessionMessagebox(string code);

        protected abstract void ShowDefaultCriticalServerError(string message);

        protected abstract void ShowMaintenanceMessagebox();

        protected abstract void ShowNoResponse(Exception exception);

        protected abstract void HashCheckMismatch(string debugInfo);

        protected abstract void ShowOldVersionAndroid();

        protected abstract void ShowOldVersionIos();

        protected abstract void ShowDefenitionsUpdatedMessage();
    }
}
