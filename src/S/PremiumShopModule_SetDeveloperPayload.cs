/*
 * Carries one developer payload string and holds no logic of its own.
 */
namespace S
{
    public class PremiumShopModule_SetDeveloperPayload
    {
        public string developerPayload;
    }
}
