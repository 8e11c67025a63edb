/*
 * Holds any definition object with selected, unlocked, interactable and current-element flags.
 */
namespace Submarines
{
    public class UISelectableDef
    {
        public object DefObject;
        
        public bool isSelected;
        public bool isUnlocked;
        public bool isInteractable;
        public bool isCurrentElement;
    }
}
