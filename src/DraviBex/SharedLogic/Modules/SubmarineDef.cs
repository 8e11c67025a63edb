namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineDef
    {
        public string Id;
        public int Tier;
        public SubmarineFaction Faction;
    }
}
