/*
 * A definition class that declares no fields or members.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class PremiumPackDef
    {
    }
}
