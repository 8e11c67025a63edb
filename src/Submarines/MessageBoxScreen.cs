/*
 * Builds a dialog from a MessageBoxDef through the container's Gui and wires each button to run
 * the def's action. It also builds the not-enough-money box from localized strings on top of the
 * same Show.
 */
using System;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using UnityDI;

namespace Submarines
{
    /// <summary>
    /// Shows a MessageBoxDef as a dialog. A button runs its action, and closes the box first
    /// unless AutoHide is off.
    /// </summary>
    public static class MessageBoxScreen
    {
        public static MessageBoxView Show(MessageBoxDef def)
        {
            var gui = ContainerHolder.Container.Resolve<Gui>();
            // The view is opened before it is filled, and it is drawn only by UpdateView at the
            // end.
            var view = gui.Show<MessageBoxView>(GuiScreenType.Dialog, false);
            view.Caption = def.Caption;
            view.Description = def.Description;
            view.ButtonA = def.ButtonALabel;
            view.ButtonB = def.ButtonBLabel;
            view.Sprite = def.Icon;
            // Each lambda captures gui, view and def, so a later press can close this same view
            // before it runs the def's action.
            view.ButtonAAction = () => Press(gui, view, def, def.ButtonAAction);
            view.ButtonBAction = () => Press(gui, view, def, def.ButtonBAction);
            if (def.ShowID)
            {
                var sharedLogic = ContainerHolder.Container.Resolve<DraviBex.SharedLogicBase.ISharedLogic>();
                // Without a resolved shared logic, an empty id is passed while the build version
                // is still shown.
                view.ShowPlayerId(sharedLogic == null ? "" : sharedLogic.PlayerId.ToString(), BuildVersionHelper.GetBuildVersion());
            }
            view.UpdateView();
            return view;
        }

        /// <summary>
        /// Tells what is missing for the price; with a retry, a second button tries again.
        /// </summary>
        public static MessageBoxView ShowNotEnoughMoney(PriceDef price, Action retry = null)
        {
            // The description formats the amount as {0} and the localized currency name as {1};
            // the currency key is the enum member's name.
            var localization = ContainerHolder.Container.Resolve<ILocalization>();
            return Show(new MessageBoxDef
            {
                Caption = localization.Get("NotEnoughMoney"),
                Description = string.Format(localization.Get("NotEnoughMoneyDescription"), price.CurrencyAmount, localization.Get(price.CurrencyType.ToString())),
                ButtonALabel = localization.Get("OK"),
                ButtonAAction = () => { },
                ButtonBLabel = retry == null ? "" : localization.Get("Retry"),
                ButtonBAction = retry ?? (() => { }),
            });
        }

        /// <summary>
        /// The view is closed before the action runs, so an action that opens a new box does not
        /// have it closed straight away.
        /// </summary>
        private static void Press(Gui gui, MessageBoxView view, MessageBoxDef def, System.Action action)
        {
            if (def.AutoHide)
            {
                gui.Close(view.gameObject);
            }
            action();
        }
    }
}
