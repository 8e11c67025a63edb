namespace DraviBex.UI
{
    /// <summary>
    /// A screen that hears when Gui shows and closes it.
    /// </summary>
    public interface IScreen
    {
        void OnScreenEvent(ScreenEvent screenEvent);
    }
}
