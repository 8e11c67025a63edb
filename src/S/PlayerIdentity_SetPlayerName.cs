/*
 * Carries one name string and holds no logic of its own.
 */
namespace S
{
    public class PlayerIdentity_SetPlayerName
    {
        public string name;
    }
}
