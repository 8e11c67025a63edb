/*
 * None is 0, then Hull, Engine, MainWeapon and SecondWeapon; the two Damage names are aliases.
 */
namespace S
{
    public enum SubmarineBlueprintType
    {
        None,
        Hull,
        Engine,
        MainWeapon,
        SecondWeapon,
        MainWeaponDamage = MainWeapon,
        SecondWeaponDamage = SecondWeapon
    }
}
