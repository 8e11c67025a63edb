/*
 * Plain data for a projectile, which Definitions keys by Id in ProjectileDefDict.
 */
namespace DraviBex.SharedLogic.Defs
{
    public class ProjectileDef
    {
        public string Id;
        public float Damage;
        public float FireRange;
        public float Speed;
    }
}
