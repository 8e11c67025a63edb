// Stand-in for the engine's UI Button.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// Nothing in this stub raises onClick on a click, unlike Unity's Button, which invokes it
        /// when pressed.
        /// </summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}
