using System;

namespace DraviBex.TaskQueueLib
{
    /// <summary>
    /// One step of a TaskQueue. Run must end, now or later, in OnComplete or OnFailed.
    /// </summary>
    public abstract class Task
    {
        public Action<Task> OnComplete = delegate { };
        public Action<Task, Exception> OnFailed = delegate { };

        public abstract void Run();
    }
}
