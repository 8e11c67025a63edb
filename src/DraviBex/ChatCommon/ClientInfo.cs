/*
 * A chat client described only by its name.
 */
namespace DraviBex.ChatCommon
{
    public class ClientInfo
    {
        public string Name;
    }
}
