/*
 * Pairs an int serial id with a perk id string, the kind SubmarineItem.Perks lists.
 */
namespace S
{
    public class PerksModule_ChoosePerk
    {
        public int serialId;
        public string perk;
    }
}
