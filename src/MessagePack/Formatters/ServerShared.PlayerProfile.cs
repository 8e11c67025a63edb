/*
 * Gives the four profile types contractless formatters that forward to the contractless standard
 * resolver's formatter for each type.
 */
using ServerShared.PlayerProfile;

namespace MessagePack.Formatters.ServerShared.PlayerProfile
{
    public sealed class AchievementFormatter : ContractlessFormatter<Achievement> { }
    public sealed class PlayerTitleFormatter : ContractlessFormatter<PlayerTitle> { }
    public sealed class ProfileDTOFormatter : ContractlessFormatter<ProfileDTO> { }
    public sealed class ProfileDTOArrayFormatter : ContractlessFormatter<ProfileDTOArray> { }
}
