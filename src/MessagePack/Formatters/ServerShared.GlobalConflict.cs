using ServerShared.GlobalConflict;

namespace MessagePack.Formatters.ServerShared.GlobalConflict
{
    /// <summary>
    /// Adding a public member to any listed type adds a map entry, and bytes without that entry
    /// leave the member at its default.
    /// </summary>
    public sealed class DonationBonusTypeFormatter : ContractlessFormatter<DonationBonusType> { }
    public sealed class NodeStatusFormatter : ContractlessFormatter<NodeStatus> { }
    public sealed class StageTypeFormatter : ContractlessFormatter<StageType> { }
    public sealed class PointOfInterestServerLogicFormatter : ContractlessFormatter<PointOfInterestServerLogic> { }
    public sealed class TeamAssignTypeFormatter : ContractlessFormatter<TeamAssignType> { }
    public sealed class TeamPlayersStatFormatter : ContractlessFormatter<TeamPlayersStat> { }
    public sealed class DonationBonusLevelsFormatter : ContractlessFormatter<DonationBonusLevels> { }
    public sealed class DonationBonusFormatter : ContractlessFormatter<DonationBonus> { }
    public sealed class NodeStateFormatter : ContractlessFormatter<NodeState> { }
    public sealed class MapStateFormatter : ContractlessFormatter<MapState> { }
    public sealed class StageDefFormatter : ContractlessFormatter<StageDef> { }
    public sealed class PointOfInterestBonusFormatter : ContractlessFormatter<PointOfInterestBonus> { }
    public sealed class PointOfInterestFormatter : ContractlessFormatter<PointOfInterest> { }
    public sealed class NodeQuestFormatter : ContractlessFormatter<NodeQuest> { }
    public sealed class PlayerStateFormatter : ContractlessFormatter<PlayerState> { }
    public sealed class TeamStateFormatter : ContractlessFormatter<TeamState> { }
    /// <summary>
    /// Members of GlobalConflictState are formatted through the caller's resolver, not this class,
    /// so that resolver picks each nested type's formatter.
    /// </summary>
    public sealed class GlobalConflictStateFormatter : ContractlessFormatter<GlobalConflictState> { }
}
