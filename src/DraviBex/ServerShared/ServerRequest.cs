/*
 * A class with no members, so its instances carry no data.
 */
namespace DraviBex.ServerShared
{
    public class ServerRequest
    {
    }
}
