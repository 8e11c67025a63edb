/*
 * Binds ServerRequest to contractless formatting through ContractlessFormatter.
 */
using DraviBex.ServerShared;

namespace MessagePack.Formatters.DraviBex.ServerShared
{
    public sealed class ServerRequestFormatter : ContractlessFormatter<ServerRequest> { }
}
