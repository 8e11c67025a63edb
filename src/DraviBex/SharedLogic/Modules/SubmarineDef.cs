namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineDef
    {
        public string Id;
        public string Name;
        public string Icon;
        /// <summary>
        /// The name of the sprite of the submarine's country flag.
        /// </summary>
        public string Country;
        public int Tier;
        public SubmarineFaction Faction;
        public SubmarineType BoatType;
        /// <summary>
        /// The key of the submarine's price in PriceDefDict.
        /// </summary>
        public string PriceId;
        /// <summary>
        /// The store product of a submarine sold for real money; empty for the others.
        /// </summary>
        public string SkuId;
        public bool IsPremium;
        /// <summary>
        /// The tag of the locker defs that keep the submarine locked.
        /// </summary>
        public string LockerTagId;
        public float Length;
        public int Crew;
        public float Mass;
        public int Year;
        public float Health;
        public float Speed;
        public float VerticalSpeed;
        public float TurnSpeed;
        public float SonarRadius;
        public float TorpedoReloadSpeed;
        /// <summary>
        /// The submarine levels at which its second and third consumable slots open.
        /// </summary>
        public int AddConsSlot2AtLevel;
        public int AddConsSlot3AtLevel;
    }
}
