using MessagePack;

namespace DraviBex.SharedLogicBase
{
    /// <summary>
    /// A module of the shared logic. Its state is kept in the profile under the module's type name.
    /// </summary>
    public abstract class Module
    {
        internal abstract void LoadState(byte[] bytes);

        internal abstract byte[] SaveState();

        /// <summary>
        /// Runs instead of LoadState when the profile holds no state for the module yet.
        /// </summary>
        protected internal virtual void InitNewState()
        {
        }
    }

    public abstract class Module<TState> : Module where TState : class, new()
    {
        protected TState State = new TState();

        internal override void LoadState(byte[] bytes)
        {
            State = MessagePackSerializer.Deserialize<TState>(bytes);
        }

        internal override byte[] SaveState()
        {
            return MessagePackSerializer.Serialize(State);
        }
    }
}
