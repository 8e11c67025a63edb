/*
 * Declares an empty class; it has no fields, properties or methods.
 */
namespace S
{
    public class EloPlayer
    {
    }
}
