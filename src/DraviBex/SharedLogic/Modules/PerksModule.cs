namespace DraviBex.SharedLogic.Modules
{
    public class PerksModule
    {
        /// <summary>
        /// The perks the submarine may choose from now; none are offered yet.
        /// </summary>
        public string[] PerksToChoose(int serialId)
        {
            return new string[0];
        }
    }
}
