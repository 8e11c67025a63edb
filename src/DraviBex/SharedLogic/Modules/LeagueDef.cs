namespace DraviBex.SharedLogic.Modules
{
    public class LeagueDef
    {
        /// <summary>
        /// The name of the league's icon sprite.
        /// </summary>
        public string Id;
        public int Level;
        /// <summary>
        /// The localization key of the league's name; five levels share one name.
        /// </summary>
        public string Name;
        /// <summary>
        /// The share of a division promoted at the season's end.
        /// </summary>
        public float UpCoeff;
        /// <summary>
        /// The share of a division relegated at the season's end.
        /// </summary>
        public float DownCoeff;
    }
}
