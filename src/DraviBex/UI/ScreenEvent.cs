namespace DraviBex.UI
{
    public enum ScreenEvent
    {
        WillShow,
        DidShow,
        OpenFinish,
        Activate,
        Deactivate,
        WillClose,
        Closing,
        DidClose
    }
}
