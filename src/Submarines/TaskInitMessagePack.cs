/*
 * Runs MessagePack's initializer as a queue task, then reports the task complete.
 */
using DraviBex.TaskQueueLib;
using MessagePack;

namespace Submarines
{
    public class TaskInitMessagePack : Task
    {
        public override void Run()
        {
            MessagePackInitializer.Initialize();
            // OnComplete is reached only if Initialize returns without throwing.
            OnComplete(this);
        }
    }
}
