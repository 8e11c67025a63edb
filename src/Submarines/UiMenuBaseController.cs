using DraviBex.Localization;
using DraviBex.SharedLogic;
using DraviBex.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// A menu of the main screen, with the screens, terms and definitions that every menu uses,
        /// and its shop button.
    /// </summary>
    public class UiMenuBaseController : MonoBehaviour
    {
        [Dependency]
        protected Gui _gui;
        [Dependency]
        protected ILocalization _localization;
        [Dependency]
        protected Definitions _defs;
        [SerializeField]
        protected Button _buttonShop;
    }
}
