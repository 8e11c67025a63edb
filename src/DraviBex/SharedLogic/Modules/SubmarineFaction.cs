namespace DraviBex.SharedLogic.Modules
{
    public enum SubmarineFaction
    {
        neutral,
        west,
        east,
        Eastern = east,
        West = west,
        East = east,
        Enemy2,
        Barons,
        Companions,
        Emperial
    }
}
