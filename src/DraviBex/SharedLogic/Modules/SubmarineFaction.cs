namespace DraviBex.SharedLogic.Modules
{
    public enum SubmarineFaction
    {
        neutral,
        west,
        east,
        Eastern = east
    }
}
