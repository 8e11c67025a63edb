using DraviBex.Localization;
using DraviBex.UI;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// A menu of the main screen, with the screens and terms that every menu uses.
    /// </summary>
    public class UiMenuBaseController : MonoBehaviour
    {
        [Dependency]
        protected Gui _gui;
        [Dependency]
        protected ILocalization _localization;
    }
}
