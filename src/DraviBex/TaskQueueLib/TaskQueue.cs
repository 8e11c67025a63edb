/*
 * Runs queued tasks one at a time, with each task's completion starting the next, so a task that
 * never reports completion or failure stalls the queue. A failure, whether reported by the task or
 * thrown from Run, clears the remaining tasks and raises OnQueueFailed. An emptied queue raises
 * OnQueueComplete.
 */
using System;
using System.Collections.Generic;

namespace DraviBex.TaskQueueLib
{
    /// <summary>
    /// Runs its tasks strictly one after another; the first failure stops the queue.
    /// </summary>
    public class TaskQueue
    {
        private readonly Queue<Task> _tasks = new Queue<Task>();

        public event Action OnQueueComplete = delegate { };
        public event Action<Task, Exception> OnQueueFailed = delegate { };

        public void AddTask(Task task)
        {
            // AddTask overwrites the task's callbacks, so handlers set on the task before it was
            // added are dropped.
            task.OnComplete = t => RunNext();
            task.OnFailed = Fail;
            _tasks.Enqueue(task);
        }

        public void RunQueue()
        {
            RunNext();
        }

        private void RunNext()
        {
            if (_tasks.Count == 0)
            {
                // RunQueue on an empty queue raises OnQueueComplete at once.
                OnQueueComplete();
                return;
            }
            var task = _tasks.Dequeue();
            try
            {
                task.Run();
            }
            catch (Exception e)
            {
                Fail(task, e);
            }
        }

        private void Fail(Task task, Exception exception)
        {
            _tasks.Clear();
            OnQueueFailed(task, exception);
        }
    }
}
