using DraviBex.SharedLogic.Defs;

namespace DraviBex.SharedLogic
{
    public class PseudoDefinitions
    {
        /// <summary>
        /// The ship def of the submarine, or null for an unknown id.
        /// </summary>
        public virtual ShipDef GetShipDef(string id)
        {
            return null;
        }

        /// <summary>
        /// The projectile def of the id, or null for an unknown id.
        /// </summary>
        public virtual ProjectileDef GetProjectileDef(string id)
        {
            return null;
        }
    }
}
