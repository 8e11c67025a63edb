/*
 * Holds one LocalizationDef, created with the container, so the field starts non-null.
 */
namespace GoogleSpreadsheet
{
    public class LocalizationDefContainer
    {
        public LocalizationDef LocalizationDef = new LocalizationDef();
    }
}
