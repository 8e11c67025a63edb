// Stand-in for the engine's UI base behaviours: UIBehaviour and Selectable.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable { get; set; } = true;

        // No event system keeps a selection here: selecting changes nothing.
        public virtual void Select()
        {
        }
    }
}
