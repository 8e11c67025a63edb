/*
 * Empty class declaration; it carries no fields and defines no behaviour.
 */
namespace S
{
    public class ClearServerMessagesInbox
    {
    }
}
