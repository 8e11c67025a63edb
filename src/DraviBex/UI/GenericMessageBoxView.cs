/*
 * A message box base whose subclasses render the caption, description and button labels through
 * the abstract setters and UpdateView. The Sprite setter only stores a name in _sprite for
 * subclasses to read. Button presses run ButtonAAction or ButtonBAction, which start as empty
 * delegates, so a button whose action was never set does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DraviBex.UI
{
    /// <summary>
    /// A message box: texts, an optional icon chosen by sprite name, and two buttons whose
    /// prefab wiring calls OnButtonA and OnButtonB.
    /// </summary>
    public abstract class GenericMessageBoxView : MonoBehaviour
    {
        [SerializeField]
        protected GameObject _buttonA;

        [SerializeField]
        protected GameObject _buttonB;

        [SerializeField]
        protected Image _icon;

        /// <summary>
        /// Empty rather than null by default, so code going over the sprites needs no null check.
        /// </summary>
        [SerializeField]
        protected Sprite[] _sprites = new Sprite[0];

        [SerializeField]
        protected Text _description;

        protected string _sprite;

        /// <summary>
        /// These stay public fields, so any caller may replace the action; assigning null makes the
        /// matching button call throw.
        /// </summary>
        public Action ButtonAAction = delegate { };
        public Action ButtonBAction = delegate { };

        public abstract string Caption { set; }

        public abstract string Description { set; }

        public abstract string ButtonA { set; }

        public abstract string ButtonB { set; }

        public string Sprite
        {
            set { _sprite = value; }
        }

        public abstract void UpdateView();

        public abstract void ShowDescription(bool show = true);

        public void OnButtonA()
        {
            ButtonAAction();
        }

        public void OnButtonB()
        {
            ButtonBAction();
        }
    }
}
