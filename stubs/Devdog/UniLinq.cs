// Stands in for the Devdog General package's copy of LINQ.
namespace Devdog.General.ThirdParty.UniLinq
{
    public static class Enumerable
    {
        public static bool Any<TSource>(this System.Collections.Generic.IEnumerable<TSource> source, System.Func<TSource, bool> predicate)
        {
            foreach (TSource element in source)
            {
                if (predicate(element))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
