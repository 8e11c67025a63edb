/*
 * Carries one submarine def id string and holds no logic of its own.
 */
namespace S
{
    public class SubmarinesModule_BuySubmarine
    {
        public string submarineDefId;
    }
}
