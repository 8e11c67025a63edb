// Stands in for Odin Inspector's serialized base classes.
namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour
    {
    }

    public class SerializedScriptableObject : UnityEngine.ScriptableObject
    {
    }
}
