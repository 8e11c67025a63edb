namespace DraviBex.UI
{
    public enum GuiScreenType
    {
        Screen,
        Overlay,
        Dialog
    }
}
