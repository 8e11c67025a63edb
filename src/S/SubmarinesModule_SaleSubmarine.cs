/*
 * Carries one submarine serial id and holds no logic of its own.
 */
namespace S
{
    public class SubmarinesModule_SaleSubmarine
    {
        public int serialId;
    }
}
