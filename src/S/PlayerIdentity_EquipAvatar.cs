/*
 * Carries one avatar id string and holds no logic of its own.
 */
namespace S
{
    public class PlayerIdentity_EquipAvatar
    {
        public string avatarId;
    }
}
