namespace DraviBex.SharedLogic.Modules
{
    public class PirateBoxChestDef
    {
        public string Id;
        /// <summary>
        /// The name of the box's sprite.
        /// </summary>
        public string Name;
    }
}
