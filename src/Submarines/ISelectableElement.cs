/*
 * Contract for a clickable UI element that is set up from a def and toggled selected.
 */
using System;

namespace Submarines
{
    public interface ISelectableElement
    {
        string DefId { get; }
        bool IsSelected { get; }
        void SetupElement(Action<ISelectableElement> clickAction, UISelectableDef elementDefWrapper);
        void Select(bool selected);
    }
}
