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
        Emperial,
        /// <summary>
        /// On a module: fits every faction; in a query: no faction asked for.
        /// </summary>
        None,
        League,
        Axis,
        Allies
    }
}
