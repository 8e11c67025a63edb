// Stands in for the Devdog General package's scene managers.
namespace Devdog.General
{
    public class GeneralSettingsManager : UnityEngine.MonoBehaviour
    {
    }

    public class TriggerManager : UnityEngine.MonoBehaviour
    {
    }

    public class InputManager : UnityEngine.MonoBehaviour
    {
    }

    public class PlayerManager : UnityEngine.MonoBehaviour
    {
    }
}
