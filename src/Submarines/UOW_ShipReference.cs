/*
 * Names a hangar ship; UOW_ShipConstructor.GetShipReference fills Name with the submarine id.
 */
namespace Submarines
{
    public class UOW_ShipReference
    {
        public string Name;
    }
}
