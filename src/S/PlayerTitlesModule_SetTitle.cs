/*
 * Carries one id string and holds no logic of its own.
 */
namespace S
{
    public class PlayerTitlesModule_SetTitle
    {
        public string id;
    }
}
