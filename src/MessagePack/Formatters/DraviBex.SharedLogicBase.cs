/*
 * Binds Command and CommandBatch to contractless formatting through ContractlessFormatter.
 */
using DraviBex.SharedLogicBase;

namespace MessagePack.Formatters.DraviBex.SharedLogicBase
{
    public sealed class CommandFormatter : ContractlessFormatter<Command> { }
    public sealed class CommandBatchFormatter : ContractlessFormatter<CommandBatch> { }
}
