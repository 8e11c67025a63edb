namespace DraviBex.SharedLogic.Modules
{
    public enum SubmarineType
    {
        Attack,
        Heavy,
        Light,
        /// <summary>
        /// On a module: fits every boat type; in a query: no boat type asked for.
        /// </summary>
        None,
        Sub
    }
}
