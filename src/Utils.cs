/// <summary>
/// Lets IsNullOrEmpty be called as an extension on any string, even null.
/// </summary>
public static class Utils
{
    public static bool IsNullOrEmpty(this string value)
    {
        return string.IsNullOrEmpty(value);
    }
}
