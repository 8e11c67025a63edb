using System;
using DraviBex.UI;
using UnityEngine;

namespace DraviBex.ServerClientUtils
{
    /// <summary>
    /// Shows the game's answer to each kind of request-queue error; the game overrides the views.
    /// </summary>
    public abstract class RequestQueueEventProcessor : MonoBehaviour
    {
        protected bool _criticalError;
        protected GenericMessageBoxView _connectionProblemMessageBox;

        protected string PlatformMarketUri = "";

        protected virtual void Start()
        {
        }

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
