// Stand-in for the engine's Assert.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static bool raiseExceptions { get; set; }
    }
}
