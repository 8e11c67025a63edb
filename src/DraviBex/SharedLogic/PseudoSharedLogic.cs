namespace DraviBex.SharedLogic
{
    /// <summary>
    /// An offline logic context over the definitions alone, with no player profile.
    /// </summary>
    public class PseudoSharedLogic
    {
        public PseudoSharedLogic(object profile, PseudoDefinitions definitions)
        {
            PseudoContext = new PseudoContext();
            Defs = definitions;
        }

        public PseudoContext PseudoContext { get; }

        public PseudoDefinitions Defs { get; }
    }
}
