/*
 * Carries three strings, a promo code, a function and a parameter, without logic.
 */
namespace S
{
    public class PromoModule_UsePromo
    {
        public string promocode;
        public string function;
        public string parameter;
    }
}
