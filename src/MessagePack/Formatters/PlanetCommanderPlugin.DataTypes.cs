/*
 * Gives each plugin data type a formatter that writes it the contractless way, as a map of its
 * public members. The classes are empty subclasses of ContractlessFormatter and differ only in the
 * type they close over.
 */
using PlanetCommanderPlugin.DataTypes;

namespace MessagePack.Formatters.PlanetCommanderPlugin.DataTypes
{
    public sealed class CapturePointProgressUpdateFormatter : ContractlessFormatter<CapturePointProgressUpdate> { }
    public sealed class CapturePointParametersFormatter : ContractlessFormatter<CapturePointParameters> { }
    public sealed class PlayerInfoFormatter : ContractlessFormatter<PlayerInfo> { }
    public sealed class BotsWaveEliminatedFormatter : ContractlessFormatter<BotsWaveEliminated> { }
    public sealed class ReportNeedBotMmTierFormatter : ContractlessFormatter<ReportNeedBotMmTier> { }
    /// <summary>
    /// PhotonServerMessageHandler reads this type through MessagePack's default resolver; whether
    /// that picks this formatter or the plain contractless one, the bytes are read the same way,
    /// since this class only forwards to the contractless formatter.
    /// </summary>
    public sealed class PhotonServerMessageFormatter : ContractlessFormatter<PhotonServerMessage> { }
    public sealed class WaveSpawnedFormatter : ContractlessFormatter<WaveSpawned> { }
    public sealed class ReportSubmarineKillScoresFormatter : ContractlessFormatter<ReportSubmarineKillScores> { }
    public sealed class BotSetupFormatter : ContractlessFormatter<BotSetup> { }
    public sealed class CapturePointPlayerEventFormatter : ContractlessFormatter<CapturePointPlayerEvent> { }
    public sealed class LevelLoadedFormatter : ContractlessFormatter<LevelLoaded> { }
    public sealed class ReportShipSlotsFormatter : ContractlessFormatter<ReportShipSlots> { }
    public sealed class ReportDeathFormatter : ContractlessFormatter<ReportDeath> { }
    public sealed class BotClientDataFormatter : ContractlessFormatter<BotClientData> { }
    public sealed class RequestBotsFormatter : ContractlessFormatter<RequestBots> { }
    public sealed class ReportLivesCountFormatter : ContractlessFormatter<ReportLivesCount> { }
    public sealed class ReportKillFormatter : ContractlessFormatter<ReportKill> { }
    public sealed class ReportAssistFormatter : ContractlessFormatter<ReportAssist> { }
    public sealed class ReportDamageFormatter : ContractlessFormatter<ReportDamage> { }
    public sealed class ReconnectedFormatter : ContractlessFormatter<Reconnected> { }
    /// <summary>
    /// The map keys are member names, so renaming a public member of any type here means older
    /// bytes no longer fill it.
    /// </summary>
    public sealed class PhotonClientMessageFormatter : ContractlessFormatter<PhotonClientMessage> { }
}
