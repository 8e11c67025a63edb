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
            var view = gui.Show<MessageBoxView>(GuiScreenType.Dialog, false);
            view.Caption = def.Caption;
            view.Description = def.Description;
            view.ButtonA = def.ButtonALabel;
            view.ButtonB = def.ButtonBLabel;
            view.Sprite = def.Icon;
            view.ButtonAAction = () => Press(gui, view, def, def.ButtonAAction);
            view.ButtonBAction = () => Press(gui, view, def, def.ButtonBAction);
            if (def.ShowID)
            {
                var sharedLogic = ContainerHolder.Container.Resolve<DraviBex.SharedLogicBase.ISharedLogic>();
                view.ShowPlayerId(sharedLogic == null ? "" : sharedLogic.PlayerId.ToString(), BuildVersionHelper.GetBuildVersion());
            }
            view.UpdateView();
            return view;
        }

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
