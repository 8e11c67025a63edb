/*
 * Carries one offer type as a string and holds no logic.
 */
namespace S
{
    public class SubmarineSpecialOffersModule_UnlockOfferType
    {
        public string type;
    }
}
