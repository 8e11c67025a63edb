using DraviBex.TaskQueueLib;
using DraviBex.UniversalSerializer;
using MessagePack;

namespace Submarines
{
    /// <summary>
    /// Points the command serializer at MessagePack's resolvers, which TaskInitMessagePack set up.
    /// </summary>
    public class TaskSetupSerialization : Task
    {
        public override void Run()
        {
            Serializer.Resolver = MessagePackSerializer.DefaultResolver;
            OnComplete(this);
        }
    }
}
