namespace S
{
    /// <summary>
    /// A class with no members of its own, so instances carry no data.
    /// </summary>
    public class TypedApiCall
    {
    }
}
