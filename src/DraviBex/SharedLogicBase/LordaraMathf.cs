namespace DraviBex.SharedLogicBase
{
    /// <summary>
    /// Engine-free math for the logic that the game shares with its server.
    /// </summary>
    public static class LordaraMathf
    {
        public static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }
    }
}
