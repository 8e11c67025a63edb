/*
 * Declares an empty class with no fields or methods.
 */
namespace GoogleSpreadsheet
{
    public class LocalizationDef
    {
    }
}
