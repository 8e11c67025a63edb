#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace MessagePack.Resolvers
{
    /// <summary>
    /// Static and internal, so it has no instances and no per-call state. The only shared state is
    /// the lookup table, which the static constructor fills once and GetFormatter only reads. The
    /// table stores a small integer rather than a formatter object. Because of that, a formatter is
    /// built only for the type actually asked for, and the other 349 formatters are never
    /// constructed.
    /// </summary>
    internal static class GeneratedResolverPluginsGetFormatterHelper
    {
        /// <summary>
        /// Keyed by exact Type identity, so List&lt;int&gt; and IList&lt;int&gt; are different
        /// keys, and a subclass does not match its base class. Each value is a dense index from 0
        /// to 349, and it must equal the case label in GetFormatter that builds that type's
        /// formatter. The field is readonly and is assigned only in the static constructor. After
        /// that, nothing in this class writes to it, so concurrent GetFormatter calls only read the
        /// Dictionary, a pattern Dictionary supports when no writer is present.
        /// </summary>
        static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> lookup;

        /// <summary>
        /// The runtime runs a static constructor once, before the first access to GetFormatter, so
        /// lookup is never seen empty or half-filled by a caller. A collection initializer adds
        /// entries through Dictionary.Add, which throws on a repeated key. A duplicated typeof
        /// entry would therefore make this constructor fail, and every later use of the class would
        /// raise TypeInitializationException instead of returning formatters.
        /// </summary>
        static GeneratedResolverPluginsGetFormatterHelper()
        {
            // The initial capacity of 350 equals the number of entries, keys 0 through 349, so
            // filling the table needs no resize. Adding a type beyond that still works, because
            // the Dictionary grows on its own. A new entry needs the next free index, 350, plus a
            // matching case 350 in GetFormatter. Every name starts with global:: so it resolves
            // from the root namespace. This keeps S.Item apart from MessagePack.Formatters.S, and
            // DraviBex.ServerShared apart from the root ServerShared.
            lookup = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(350)
            {
                { typeof(global::System.Collections.Generic.List<global::S.AchievementState>), 0 },
                { typeof(global::System.Collections.Generic.List<global::S.PlayerScores>), 1 },
                { typeof(global::System.Collections.Generic.List<global::S.MiniAchievement>), 2 },
                { typeof(global::System.Collections.Generic.Dictionary<string, string>), 3 },
                { typeof(global::System.Collections.Generic.List<global::S.BattleResult>), 4 },
                { typeof(global::System.Collections.Generic.List<global::S.TaggedBattleStat>), 5 },
                { typeof(global::System.Collections.Generic.Dictionary<string, int>), 6 },
                { typeof(global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, int>>), 7 },
                { typeof(global::System.Collections.Generic.Dictionary<global::S.EnergyType, global::S.EnergyState>), 8 },
                { typeof(global::System.Collections.Generic.List<int>), 9 },
                { typeof(global::System.Collections.Generic.List<string>), 10 },
                { typeof(global::System.Collections.Generic.Dictionary<global::S.MoneyType, int>), 11 },
                { typeof(global::S.ConsumableModuleItem[]), 12 },
                { typeof(global::System.Collections.Generic.List<global::DraviBex.SharedLogic.Modules.PerksBySerial>), 13 },
                { typeof(global::System.Collections.Generic.List<global::S.VanityTopMessage>), 14 },
                { typeof(global::System.Collections.Generic.List<global::S.IntKeyPair>), 15 },
                { typeof(global::System.Collections.Generic.List<global::S.StringKeyPair>), 16 },
                { typeof(global::System.Collections.Generic.List<global::DraviBex.SharedLogic.Modules.PlayerTitleState>), 17 },
                { typeof(global::System.Collections.Generic.List<global::DraviBex.SharedLogic.Modules.ChestsRewardDef>), 18 },
                { typeof(global::System.Collections.Generic.List<global::S.QuestState>), 19 },
                { typeof(global::System.Collections.Generic.KeyValuePair<string, long>), 20 },
                { typeof(global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, long>>), 21 },
                { typeof(global::System.Collections.Generic.List<global::DraviBex.SharedLogic.Modules.SpecialOfferState>), 22 },
                { typeof(global::System.Collections.Generic.List<global::DraviBex.SharedLogic.Modules.OfferType>), 23 },
                { typeof(global::System.Collections.Generic.List<global::S.Item>), 24 },
                { typeof(global::System.Collections.Generic.List<global::S.SubmarineItem>), 25 },
                { typeof(global::System.Collections.Generic.List<global::S.ConcreteTutorialState>), 26 },
                { typeof(global::System.Collections.Generic.List<global::PlanetCommanderPlugin.DataTypes.BotClientData>), 27 },
                { typeof(global::System.Collections.Generic.List<byte[]>), 28 },
                { typeof(global::System.Collections.Generic.List<global::S.ServerMessage>), 29 },
                { typeof(global::System.Collections.Generic.List<global::S.LeaderboardRecord>), 30 },
                { typeof(global::System.Collections.Generic.List<global::S.Message>), 31 },
                { typeof(global::System.Collections.Generic.List<global::S.SeasonEndInfo>), 32 },
                { typeof(global::S.LeaguePlayerInfo[]), 33 },
                { typeof(global::System.Collections.Generic.List<global::S.ConflictResultPoints>), 34 },
                { typeof(global::ServerShared.GlobalConflict.NodeState[]), 35 },
                { typeof(global::ServerShared.GlobalConflict.PointOfInterestBonus[]), 36 },
                { typeof(global::ServerShared.GlobalConflict.DonationBonus[]), 37 },
                { typeof(global::ServerShared.GlobalConflict.DonationBonusLevels[]), 38 },
                { typeof(global::ServerShared.GlobalConflict.StageDef[]), 39 },
                { typeof(global::ServerShared.GlobalConflict.PointOfInterest[]), 40 },
                { typeof(global::ServerShared.GlobalConflict.NodeQuest[]), 41 },
                { typeof(global::ServerShared.GlobalConflict.TeamState[]), 42 },
                { typeof(global::System.Collections.Generic.List<global::ServerShared.PlayerProfile.Achievement>), 43 },
                { typeof(global::System.Collections.Generic.Dictionary<string, long>), 44 },
                { typeof(global::ServerShared.PlayerProfile.ProfileDTO[]), 45 },
                { typeof(global::System.Collections.Generic.List<global::DraviBex.SharedLogicBase.Command>), 46 },
                { typeof(global::System.Collections.Generic.Dictionary<string, byte[]>), 47 },
                { typeof(global::System.Collections.Generic.List<global::Submarines.PushNotificationData>), 48 },
                { typeof(global::S.MatchResult), 49 },
                { typeof(global::S.SubmarineBlueprintType), 50 },
                { typeof(global::DraviBex.SharedLogic.Modules.ItemClass), 51 },
                { typeof(global::S.EnergyType), 52 },
                { typeof(global::S.MoneyType), 53 },
                { typeof(global::S.EloRatingGameResult), 54 },
                { typeof(global::DraviBex.SharedLogic.Modules.OfferType), 55 },
                { typeof(global::S.NetworkType), 56 },
                { typeof(global::S.PromoCodeResponseCode), 57 },
                { typeof(global::S.ResponseCode), 58 },
                { typeof(global::S.GetProfileByFacebookIdCode), 59 },
                { typeof(global::ServerShared.GlobalConflict.DonationBonusType), 60 },
                { typeof(global::ServerShared.GlobalConflict.NodeStatus), 61 },
                { typeof(global::ServerShared.GlobalConflict.StageType), 62 },
                { typeof(global::ServerShared.GlobalConflict.PointOfInterestServerLogic), 63 },
                { typeof(global::ServerShared.GlobalConflict.TeamAssignType), 64 },
                { typeof(global::S.Item), 65 },
                { typeof(global::S.AchievementsModule_EquipAchievement), 66 },
                { typeof(global::S.AchievementsModule_UnequipAchievement), 67 },
                { typeof(global::S.AchievementState), 68 },
                { typeof(global::DraviBex.SharedLogic.Modules.AchievementsModuleState), 69 },
                { typeof(global::S.PlayerScores), 70 },
                { typeof(global::DraviBex.SharedLogic.Modules.ChestsRewardDef), 71 },
                { typeof(global::S.MiniAchievement), 72 },
                { typeof(global::S.BattleResult), 73 },
                { typeof(global::S.BattleResultsModule_RegisterResult), 74 },
                { typeof(global::S.BattleResultsModule_GiveRewards), 75 },
                { typeof(global::S.MatchEnd), 76 },
                { typeof(global::S.BattleResultsModule_MatchEnd), 77 },
                { typeof(global::S.BattleResultsModule_ClaimReward), 78 },
                { typeof(global::S.TaggedBattleStat), 79 },
                { typeof(global::DraviBex.SharedLogic.Modules.BattleResultsModuleState), 80 },
                { typeof(global::S.BlueprintModule_AddSubmarineHullBlueprints), 81 },
                { typeof(global::S.BlueprintModule_AddSubmarineEngineBlueprints), 82 },
                { typeof(global::S.BlueprintModule_AddSubmarineMainWeaponBlueprints), 83 },
                { typeof(global::S.BlueprintModule_AddSubmarineSecondWeaponBlueprints), 84 },
                { typeof(global::S.BlueprintModule_AddSubmarineBlueprints), 85 },
                { typeof(global::S.SubmarineBlueprintItem), 86 },
                { typeof(global::DraviBex.SharedLogic.Modules.ChestModuleState), 87 },
                { typeof(global::S.ChestModule_GiveChestById), 88 },
                { typeof(global::S.ChestModule_GiveChestByRarity), 89 },
                { typeof(global::S.ConsumableModule_ConsumeModule), 90 },
                { typeof(global::S.ConsumableModule_EquipModule), 91 },
                { typeof(global::S.ConsumableModule_UnequipModule), 92 },
                { typeof(global::S.ConsumableModule_ChangeModule), 93 },
                { typeof(global::S.ConsumableModule_SpendEmblems), 94 },
                { typeof(global::S.ConsumableModule_Refill), 95 },
                { typeof(global::S.ConsumableModule_AddModule), 96 },
                { typeof(global::S.ConsumableModuleItem), 97 },
                { typeof(global::DraviBex.SharedLogic.Modules.ConsumableModuleState), 98 },
                { typeof(global::S.DailyRewardModule_ResetRewards), 99 },
                { typeof(global::S.DailyRewardModule_ClaimRewards), 100 },
                { typeof(global::S.DailyRewardModule_Refresh), 101 },
                { typeof(global::DraviBex.SharedLogic.Modules.DailyRewardState), 102 },
                { typeof(global::S.DailyRewardsConcreteModule_ClaimAllRewards), 103 },
                { typeof(global::S.DailyRewardsConcreteModule_SetDay), 104 },
                { typeof(global::S.DailyRewardsConcreteModule_SetClaimTime), 105 },
                { typeof(global::S.EnergyState), 106 },
                { typeof(global::S.EnergyModule_AddEnergyState), 107 },
                { typeof(global::S.EnergyModule_GetEnergyState), 108 },
                { typeof(global::S.EnergyModule_GetRestorePrice), 109 },
                { typeof(global::S.EnergyModule_Spend), 110 },
                { typeof(global::S.EnergyModule_BuyFullEnergy), 111 },
                { typeof(global::S.EnergyModule_SetFullEnergy), 112 },
                { typeof(global::S.EnergyModuleState), 113 },
                { typeof(global::S.ExperienceModule_AddExperience), 114 },
                { typeof(global::S.ExperienceModule_SetLevel), 115 },
                { typeof(global::S.ExperienceModule_LevelClaimed), 116 },
                { typeof(global::DraviBex.SharedLogic.Modules.ExperienceModuleState), 117 },
                { typeof(global::S.SeasonEndInfo), 118 },
                { typeof(global::S.LeaguesModule_ClaimRewards), 119 },
                { typeof(global::S.LeaguesModule_ScoreSL), 120 },
                { typeof(global::DraviBex.SharedLogic.Modules.LeaguesState), 121 },
                { typeof(global::S.LockerModule_UnlockByPremium), 122 },
                { typeof(global::S.LockerModule_OnSubmarineShown), 123 },
                { typeof(global::DraviBex.ConcreteSharedLogic.Modules.LockerModule.LockerModuleState), 124 },
                { typeof(global::S.MigrationModule_OnUserLogin), 125 },
                { typeof(global::S.MoneyModule_BuyMoneyPacket), 126 },
                { typeof(global::DraviBex.SharedLogic.Modules.MoneyModuleState), 127 },
                { typeof(global::S.MyTestModuleLogic_IncrementMoney), 128 },
                { typeof(global::S.MyTestModuleLogic_AnotherTestCommand), 129 },
                { typeof(global::S.MyTestModuleLogic_AddByDefinition), 130 },
                { typeof(global::DraviBex.SharedLogic.Modules.MyTestModuleState), 131 },
                { typeof(global::S.PerksModule_ChoosePerk), 132 },
                { typeof(global::S.SubmarineItem), 133 },
                { typeof(global::S.PerksModule_LevelUp), 134 },
                { typeof(global::DraviBex.SharedLogic.Modules.PerksBySerial), 135 },
                { typeof(global::DraviBex.SharedLogic.Modules.PerksModuleState), 136 },
                { typeof(global::S.ObscuredIntData), 137 },
                { typeof(global::S.ObscuredStringData), 138 },
                { typeof(global::S.StringKeyPair), 139 },
                { typeof(global::S.IntKeyPair), 140 },
                { typeof(global::S.GetVanityStats), 141 },
                { typeof(global::S.GameSpecificRequest), 142 },
                { typeof(global::S.VanityTopMessage), 143 },
                { typeof(global::S.VanityStatsResponse), 144 },
                { typeof(global::S.LegacyUserProfile), 145 },
                { typeof(global::S.EloPlayer), 146 },
                { typeof(global::S.BattleResultMessage), 147 },
                { typeof(global::S.PlanetCommanderStateLogic_SetState), 148 },
                { typeof(global::S.PlayerIdentity_EquipAvatar), 149 },
                { typeof(global::S.PlayerIdentity_GenerateSecret), 150 },
                { typeof(global::S.PlayerIdentity_SetFirstLoginTime), 151 },
                { typeof(global::S.PlayerIdentity_SetTimeZone), 152 },
                { typeof(global::S.PlayerIdentity_SetPlayerName), 153 },
                { typeof(global::S.PlayerIdentity_SetSocialNetworkNameSL), 154 },
                { typeof(global::S.PlayerIdentity_ResetUserSocialName), 155 },
                { typeof(global::DraviBex.SharedLogic.Modules.PlayerIdentityState), 156 },
                { typeof(global::S.PlayerTitlesModule_RemoveCurrentTitle), 157 },
                { typeof(global::S.PlayerTitlesModule_SetTitle), 158 },
                { typeof(global::DraviBex.SharedLogic.Modules.PlayerTitleState), 159 },
                { typeof(global::DraviBex.SharedLogic.Modules.PlayerTitlesModuleState), 160 },
                { typeof(global::S.RankModule_GiveRank), 161 },
                { typeof(global::S.PremiumModule_BuyPremiumPackage), 162 },
                { typeof(global::DraviBex.SharedLogic.Modules.PremiumModuleState), 163 },
                { typeof(global::DraviBex.SharedLogic.Modules.PremiumPackDef), 164 },
                { typeof(global::S.PremiumShopModule_SetDeveloperPayload), 165 },
                { typeof(global::S.UnityPurchaseReceipt), 166 },
                { typeof(global::S.PremiumShopModule_ClaimItem), 167 },
                { typeof(global::DraviBex.SharedLogic.Modules.PremiumShopModuleState), 168 },
                { typeof(global::DraviBex.SharedLogic.Modules.PremiumShopState), 169 },
                { typeof(global::S.PromoModule_UsePromo), 170 },
                { typeof(global::S.PromoModuleState), 171 },
                { typeof(global::DraviBex.SharedLogic.Modules.QuestEventsState), 172 },
                { typeof(global::S.QuestState), 173 },
                { typeof(global::S.QuestStats), 174 },
                { typeof(global::S.QuestModuleState), 175 },
                { typeof(global::S.QuestEventsModule_UpdateEvent), 176 },
                { typeof(global::S.QuestModule_IncrementQuestByTypeSL), 177 },
                { typeof(global::S.QuestModule_IncrementQuestById), 178 },
                { typeof(global::S.QuestModule_GiveQuestRevenue), 179 },
                { typeof(global::S.QuestModule_SetAdsRevenueX2TimeStamp), 180 },
                { typeof(global::S.QuestModule_RerollQuest), 181 },
                { typeof(global::S.QuestModule_QuestWatchAds), 182 },
                { typeof(global::S.RandomModule_Random), 183 },
                { typeof(global::DraviBex.SharedLogic.Modules.RandomModuleState), 184 },
                { typeof(global::S.RateGameModule_RateGameLater), 185 },
                { typeof(global::S.RateGameModule_NeverRateGame), 186 },
                { typeof(global::DraviBex.SharedLogic.Modules.RateGameState), 187 },
                { typeof(global::S.RouletteEventsModule_SetAdsTimeStamp), 188 },
                { typeof(global::S.RouletteEventsModule_StartSeason), 189 },
                { typeof(global::S.RouletteModule_AddKeys), 190 },
                { typeof(global::S.RouletteModule_OpenBox), 191 },
                { typeof(global::S.RouletteModule_OpenBoxTyped), 192 },
                { typeof(global::S.RouletteEventsState), 193 },
                { typeof(global::DraviBex.SharedLogic.Modules.RouletteModuleState), 194 },
                { typeof(global::DraviBex.SharedLogic.Modules.SettingsModuleState), 195 },
                { typeof(global::S.SubmarineSpecialOffersModule_UnlockOfferType), 196 },
                { typeof(global::S.SubmarineSpecialOffersModule_AddLagueOffer), 197 },
                { typeof(global::S.SubmarineSpecialOffersModule_UpdateOffers), 198 },
                { typeof(global::DraviBex.SharedLogic.Modules.SpecialOfferState), 199 },
                { typeof(global::DraviBex.SharedLogic.Modules.SpecialOffersModuleState), 200 },
                { typeof(global::S.StorageModule_RemoveItem), 201 },
                { typeof(global::DraviBex.SharedLogic.Modules.StorageModuleState), 202 },
                { typeof(global::S.SubmarinePremiumShopModule_BuyPremiumItemForHard), 203 },
                { typeof(global::S.SubmarineQuestEvents_EventRewardClaimed), 204 },
                { typeof(global::S.SubmarinesModule_ClaimSubmarineDailyBonus), 205 },
                { typeof(global::S.SubmarinesModule_BuySubmarine), 206 },
                { typeof(global::S.SubmarinesModule_EquipSubmarine), 207 },
                { typeof(global::S.SubmarinesModule_BuyAndEquipSubmarine), 208 },
                { typeof(global::S.SubmarinesModule_SetActiveSubmarine), 209 },
                { typeof(global::S.SubmarinesModule_SaleSubmarine), 210 },
                { typeof(global::S.SubmarinesModule_BuyNextSlot), 211 },
                { typeof(global::S.SubmarinesModule_RecalcFatigue), 212 },
                { typeof(global::S.SubmarinesModule_AddFatigue), 213 },
                { typeof(global::S.SubmarinesModule_ResetFatigue), 214 },
                { typeof(global::S.SubmarinesModule_SetAdsTimeStamp), 215 },
                { typeof(global::S.SubmarinesModule_BuyPaidRespawn), 216 },
                { typeof(global::S.SubmarinesModule_NextSubmarine), 217 },
                { typeof(global::S.SubmarinesModule_PrevSubmarine), 218 },
                { typeof(global::S.SubmarinesModuleState), 219 },
                { typeof(global::S.SubmarineUpgradesModule_TryUpgrade), 220 },
                { typeof(global::S.SubmarineUpgradesModule_TryUpgradeHull), 221 },
                { typeof(global::S.SubmarineUpgradesModule_TryUpgradeEngine), 222 },
                { typeof(global::S.SubmarineUpgradesModule_TryUpgradeMainWeapon), 223 },
                { typeof(global::S.SubmarineUpgradesModule_TryUpgradeSecondWeapon), 224 },
                { typeof(global::S.SubmarineUpgradesModule_TryRefundBlueprints), 225 },
                { typeof(global::S.SubmarineUpgradesModuleState), 226 },
                { typeof(global::S.ConcreteTutorialState), 227 },
                { typeof(global::S.TutorialModule_SetStep), 228 },
                { typeof(global::S.TutorialModule_SetChapter), 229 },
                { typeof(global::S.TutorialModule_SetFirstBattleFinished), 230 },
                { typeof(global::S.TutorialModule_SetIsFirstAfterBattleTutorial), 231 },
                { typeof(global::S.TutorialModule_CompleteTutorialByIdSL), 232 },
                { typeof(global::S.TutorialModule_ResetTutorialByIdSL), 233 },
                { typeof(global::S.TutorialState), 234 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.SetMatchmakingRemainTime), 235 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.LoadLevel), 236 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.LoadLevelStatus), 237 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.BeginMatch), 238 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.StartMatch), 239 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.UpdateMatchTimer), 240 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.SuddenDeath), 241 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.FinishMatch), 242 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.CapturePointPlayersChange), 243 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.CapturePointProgressUpdate), 244 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.CapturePointParameters), 245 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.PlayerInfo), 246 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.BotsWaveEliminated), 247 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.ReportNeedBotMmTier), 248 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.PhotonServerMessage), 249 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.WaveSpawned), 250 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.ReportSubmarineKillScores), 251 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.BotSetup), 252 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.CapturePointPlayerEvent), 253 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.LevelLoaded), 254 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.ReportShipSlots), 255 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.ReportDeath), 256 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.BotClientData), 257 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.RequestBots), 258 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.ReportLivesCount), 259 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.ReportKill), 260 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.ReportAssist), 261 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.ReportDamage), 262 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.Reconnected), 263 },
                { typeof(global::PlanetCommanderPlugin.DataTypes.PhotonClientMessage), 264 },
                { typeof(global::S.BenchmarkRequest), 265 },
                { typeof(global::S.DataCollection), 266 },
                { typeof(global::S.InitRequest), 267 },
                { typeof(global::S.ProcessCommandsBatchRequest), 268 },
                { typeof(global::S.ResetRequest), 269 },
                { typeof(global::S.SetFacebookIdRequest), 270 },
                { typeof(global::S.GetProfileByFacebookIdRequest), 271 },
                { typeof(global::S.GetRandomUserIds), 272 },
                { typeof(global::S.SyncTime), 273 },
                { typeof(global::S.ReplaceStateRequest), 274 },
                { typeof(global::S.RegisterPayment), 275 },
                { typeof(global::S.SendFeedback), 276 },
                { typeof(global::S.LeaderboardRegisterRecord), 277 },
                { typeof(global::S.LeaderboardGetRank), 278 },
                { typeof(global::S.LeaderboardGetRankTop), 279 },
                { typeof(global::S.LeaderboardGetRankTopChunk), 280 },
                { typeof(global::S.RegisterReplay), 281 },
                { typeof(global::S.GetReplay), 282 },
                { typeof(global::S.GetSeason), 283 },
                { typeof(global::S.GetInbox), 284 },
                { typeof(global::S.Message), 285 },
                { typeof(global::S.SendMessage), 286 },
                { typeof(global::S.LeaderboardGetFacebookFriendsTop), 287 },
                { typeof(global::S.UsePromo), 288 },
                { typeof(global::S.ServerMessage), 289 },
                { typeof(global::S.SendServerMessage), 290 },
                { typeof(global::S.ClearServerMessagesInbox), 291 },
                { typeof(global::S.GetServerMessagesInbox), 292 },
                { typeof(global::S.LeagueRegisterRequest), 293 },
                { typeof(global::S.LeaguePlayerGlobalRankRequest), 294 },
                { typeof(global::S.LeaguePlayerLeagueRankRequest), 295 },
                { typeof(global::S.LeagueDivisionRanksRequest), 296 },
                { typeof(global::S.LeagueTopRequest), 297 },
                { typeof(global::S.LeagueGlobalTopRequest), 298 },
                { typeof(global::S.DefsRequest), 299 },
                { typeof(global::S.DeleteUserRequest), 300 },
                { typeof(global::S.TypedApiCall), 301 },
                { typeof(global::S.Request), 302 },
                { typeof(global::S.UsePromoResponse), 303 },
                { typeof(global::S.SendMessageResponse), 304 },
                { typeof(global::S.SendServerMessageResponse), 305 },
                { typeof(global::S.ServerMessagesInbox), 306 },
                { typeof(global::S.LeaderboardRecord), 307 },
                { typeof(global::S.SeasonState), 308 },
                { typeof(global::S.DefsData), 309 },
                { typeof(global::S.Response), 310 },
                { typeof(global::S.SetFacebookIdResponse), 311 },
                { typeof(global::S.GetRandomUserIdsResponse), 312 },
                { typeof(global::S.GetProfileByFacebookIdResponse), 313 },
                { typeof(global::S.LeaderboardGetRankResponse), 314 },
                { typeof(global::S.LeaderboardGetRankTopResponse), 315 },
                { typeof(global::S.LeaderboardGetRankTopChunkResponse), 316 },
                { typeof(global::S.Inbox), 317 },
                { typeof(global::S.LeaguePlayerInfo), 318 },
                { typeof(global::S.DivisionInfo), 319 },
                { typeof(global::S.LeagueRegisterResponse), 320 },
                { typeof(global::S.LeagueTopResponse), 321 },
                { typeof(global::S.ConflictResultPoints), 322 },
                { typeof(global::S.ConflictResult), 323 },
                { typeof(global::ServerShared.GlobalConflict.TeamPlayersStat), 324 },
                { typeof(global::ServerShared.GlobalConflict.DonationBonusLevels), 325 },
                { typeof(global::ServerShared.GlobalConflict.DonationBonus), 326 },
                { typeof(global::ServerShared.GlobalConflict.NodeState), 327 },
                { typeof(global::ServerShared.GlobalConflict.MapState), 328 },
                { typeof(global::ServerShared.GlobalConflict.StageDef), 329 },
                { typeof(global::ServerShared.GlobalConflict.PointOfInterestBonus), 330 },
                { typeof(global::ServerShared.GlobalConflict.PointOfInterest), 331 },
                { typeof(global::ServerShared.GlobalConflict.NodeQuest), 332 },
                { typeof(global::ServerShared.GlobalConflict.PlayerState), 333 },
                { typeof(global::ServerShared.GlobalConflict.TeamState), 334 },
                { typeof(global::ServerShared.GlobalConflict.GlobalConflictState), 335 },
                { typeof(global::ServerShared.PlayerProfile.Achievement), 336 },
                { typeof(global::ServerShared.PlayerProfile.PlayerTitle), 337 },
                { typeof(global::ServerShared.PlayerProfile.ProfileDTO), 338 },
                { typeof(global::ServerShared.PlayerProfile.ProfileDTOArray), 339 },
                { typeof(global::DraviBex.ServerShared.ServerRequest), 340 },
                { typeof(global::S.CommandContainer), 341 },
                { typeof(global::DraviBex.SharedLogicBase.Command), 342 },
                { typeof(global::DraviBex.SharedLogicBase.CommandBatch), 343 },
                { typeof(global::DraviBex.SharedLogic.Modules.CompositeModuleState), 344 },
                { typeof(global::DraviBex.SharedLogic.Modules.EmptyState), 345 },
                { typeof(global::S.ModuleData), 346 },
                { typeof(global::S.UserProfile), 347 },
                { typeof(global::Submarines.PushNotificationData), 348 },
                { typeof(global::Submarines.PushNotificationsCached), 349 },
            };
        }

        /// <summary>
        /// Looks up t in the table, then switches on the stored index to build the matching
        /// formatter. It returns a new instance on every call, because nothing here caches the
        /// result. The return type is object, so nothing in this method checks that the formatter
        /// fits t. Only keeping the table entry and the case label equal guarantees that. For
        /// example, passing typeof(List&lt;int&gt;) finds key 9, and case 9 returns a
        /// ListFormatter&lt;int&gt;.
        /// </summary>
        internal static object GetFormatter(global::System.Type t)
        {
            // Holds the index written by TryGetValue. It is meaningful only when TryGetValue
            // returns true; on a miss it is left at zero and never read.
            int key;
            // An unregistered type returns null here instead of throwing, so the caller must
            // handle null. For example, typeof(int) has no entry even though List<int> does, so
            // the call returns null. Dictionary.TryGetValue throws ArgumentNullException when t is
            // null, so a null argument fails here instead of returning null.
            if (!lookup.TryGetValue(t, out key)) return null;

            // The indices form one unbroken run from 0 to 349. This means each registered type
            // costs one hash lookup and one integer branch. Renumbering an entry in the table
            // without renumbering its case would silently hand a caller the formatter of a
            // different type.
            switch (key)
            {
                // Keys 0 to 48 cover closed generic collections and arrays, built from the
                // MessagePack library's own ListFormatter, DictionaryFormatter, ArrayFormatter and
                // KeyValuePairFormatter. The element type AchievementState of this list has its
                // own entry, key 68, so the list and a single element are resolved separately.
                case 0: return new global::MessagePack.Formatters.ListFormatter<global::S.AchievementState>();
                // PlayerScores as a single value is key 70. A request for List<PlayerScores>
                // reaches this case, while a request for PlayerScores reaches case 70.
                case 1: return new global::MessagePack.Formatters.ListFormatter<global::S.PlayerScores>();
                // The single MiniAchievement type is key 72. This list entry covers only the
                // List<> form, not arrays or other collection interfaces of the same element.
                case 2: return new global::MessagePack.Formatters.ListFormatter<global::S.MiniAchievement>();
                // Dictionary<string, string> is a distinct key from Dictionary<string, int> (6),
                // Dictionary<string, long> (44) and Dictionary<string, byte[]> (47). Each pair of
                // closed generic arguments needs its own entry and case.
                case 3: return new global::MessagePack.Formatters.DictionaryFormatter<string, string>();
                // Elements of this list are BattleResult, registered alone as key 73.
                case 4: return new global::MessagePack.Formatters.ListFormatter<global::S.BattleResult>();
                // TaggedBattleStat has its own entry, key 79, so both the list here and a
                // standalone value can be resolved.
                case 5: return new global::MessagePack.Formatters.ListFormatter<global::S.TaggedBattleStat>();
                // This closed type also serves as the value type of the nested dictionary in case
                // 7. That lets the inner dictionaries be found through this same table.
                case 6: return new global::MessagePack.Formatters.DictionaryFormatter<string, int>();
                // Dictionary<string, Dictionary<string, int>> is looked up as one whole type, so
                // it needs its own entry. Its inner value type, Dictionary<string, int>, is the
                // separate key 6.
                case 7: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::System.Collections.Generic.Dictionary<string, int>>();
                // Both generic arguments have entries of their own: EnergyType is key 52 and
                // EnergyState is key 106. This gives the dictionary's keys and values formatters
                // from the same table.
                case 8: return new global::MessagePack.Formatters.DictionaryFormatter<global::S.EnergyType, global::S.EnergyState>();
                // List<int> is registered, but int itself is not. GetFormatter(typeof(int))
                // returns null, while GetFormatter(typeof(List<int>)) lands here.
                case 9: return new global::MessagePack.Formatters.ListFormatter<int>();
                // Like case 9, only the list form is listed. The string element type has no entry,
                // so a request for typeof(string) falls through to null at the table lookup.
                case 10: return new global::MessagePack.Formatters.ListFormatter<string>();
                // The key type MoneyType is key 53 and the value type is int. Only the dictionary
                // as a whole and MoneyType alone appear in the table.
                case 11: return new global::MessagePack.Formatters.DictionaryFormatter<global::S.MoneyType, int>();
                // An array rather than a List<>, so it uses ArrayFormatter and is a different Type
                // from List<ConsumableModuleItem>, which has no entry. The element type
                // ConsumableModuleItem is key 97.
                case 12: return new global::MessagePack.Formatters.ArrayFormatter<global::S.ConsumableModuleItem>();
                // PerksBySerial comes from the DraviBex.SharedLogic.Modules namespace, and its
                // single form is key 135.
                case 13: return new global::MessagePack.Formatters.ListFormatter<global::DraviBex.SharedLogic.Modules.PerksBySerial>();
                // VanityTopMessage alone is key 143.
                case 14: return new global::MessagePack.Formatters.ListFormatter<global::S.VanityTopMessage>();
                // IntKeyPair alone is key 140. Note that the single types are listed in a
                // different order from their lists; only the numbers tie them together.
                case 15: return new global::MessagePack.Formatters.ListFormatter<global::S.IntKeyPair>();
                // StringKeyPair alone is key 139, one below IntKeyPair's 140, while their lists
                // run the other way round: 15 for IntKeyPair, 16 for StringKeyPair.
                case 16: return new global::MessagePack.Formatters.ListFormatter<global::S.StringKeyPair>();
                // PlayerTitleState alone is key 159.
                case 17: return new global::MessagePack.Formatters.ListFormatter<global::DraviBex.SharedLogic.Modules.PlayerTitleState>();
                // ChestsRewardDef alone is key 71.
                case 18: return new global::MessagePack.Formatters.ListFormatter<global::DraviBex.SharedLogic.Modules.ChestsRewardDef>();
                // QuestState alone is key 173.
                case 19: return new global::MessagePack.Formatters.ListFormatter<global::S.QuestState>();
                // A single KeyValuePair<string, long> has its own entry, apart from
                // Dictionary<string, long> at key 44. The two closed types are unrelated as far as
                // this table is concerned.
                case 20: return new global::MessagePack.Formatters.KeyValuePairFormatter<string, long>();
                // The list's element type is exactly the pair registered as key 20. So both the
                // list and the pair inside it resolve through this table.
                case 21: return new global::MessagePack.Formatters.ListFormatter<global::System.Collections.Generic.KeyValuePair<string, long>>();
                // SpecialOfferState alone is key 199.
                case 22: return new global::MessagePack.Formatters.ListFormatter<global::DraviBex.SharedLogic.Modules.SpecialOfferState>();
                // OfferType alone is key 55, handled by its own named formatter.
                case 23: return new global::MessagePack.Formatters.ListFormatter<global::DraviBex.SharedLogic.Modules.OfferType>();
                // S.Item alone is key 65.
                case 24: return new global::MessagePack.Formatters.ListFormatter<global::S.Item>();
                // SubmarineItem alone is key 133.
                case 25: return new global::MessagePack.Formatters.ListFormatter<global::S.SubmarineItem>();
                // ConcreteTutorialState alone is key 227.
                case 26: return new global::MessagePack.Formatters.ListFormatter<global::S.ConcreteTutorialState>();
                // BotClientData comes from the PlanetCommanderPlugin.DataTypes namespace, and its
                // single form is key 257.
                case 27: return new global::MessagePack.Formatters.ListFormatter<global::PlanetCommanderPlugin.DataTypes.BotClientData>();
                // List<byte[]> is registered, but byte[] is not. GetFormatter(typeof(byte[]))
                // returns null here, even though this list type resolves.
                case 28: return new global::MessagePack.Formatters.ListFormatter<byte[]>();
                // ServerMessage alone is key 289.
                case 29: return new global::MessagePack.Formatters.ListFormatter<global::S.ServerMessage>();
                // LeaderboardRecord alone is key 307.
                case 30: return new global::MessagePack.Formatters.ListFormatter<global::S.LeaderboardRecord>();
                // S.Message alone is key 285.
                case 31: return new global::MessagePack.Formatters.ListFormatter<global::S.Message>();
                // SeasonEndInfo alone is key 118.
                case 32: return new global::MessagePack.Formatters.ListFormatter<global::S.SeasonEndInfo>();
                // Another array type. LeaguePlayerInfo[] uses ArrayFormatter, and the element
                // LeaguePlayerInfo is key 318.
                case 33: return new global::MessagePack.Formatters.ArrayFormatter<global::S.LeaguePlayerInfo>();
                // ConflictResultPoints alone is key 322.
                case 34: return new global::MessagePack.Formatters.ListFormatter<global::S.ConflictResultPoints>();
                // Keys 35 to 42 are arrays of ServerShared.GlobalConflict types. Each element type
                // is registered separately between keys 325 and 334; here NodeState is key 327.
                case 35: return new global::MessagePack.Formatters.ArrayFormatter<global::ServerShared.GlobalConflict.NodeState>();
                // PointOfInterestBonus alone is key 330.
                case 36: return new global::MessagePack.Formatters.ArrayFormatter<global::ServerShared.GlobalConflict.PointOfInterestBonus>();
                // DonationBonus alone is key 326.
                case 37: return new global::MessagePack.Formatters.ArrayFormatter<global::ServerShared.GlobalConflict.DonationBonus>();
                // DonationBonusLevels alone is key 325.
                case 38: return new global::MessagePack.Formatters.ArrayFormatter<global::ServerShared.GlobalConflict.DonationBonusLevels>();
                // StageDef alone is key 329.
                case 39: return new global::MessagePack.Formatters.ArrayFormatter<global::ServerShared.GlobalConflict.StageDef>();
                // PointOfInterest alone is key 331.
                case 40: return new global::MessagePack.Formatters.ArrayFormatter<global::ServerShared.GlobalConflict.PointOfInterest>();
                // NodeQuest alone is key 332.
                case 41: return new global::MessagePack.Formatters.ArrayFormatter<global::ServerShared.GlobalConflict.NodeQuest>();
                // TeamState alone is key 334, the last of the arrays listed in this block.
                case 42: return new global::MessagePack.Formatters.ArrayFormatter<global::ServerShared.GlobalConflict.TeamState>();
                // ServerShared.PlayerProfile.Achievement alone is key 336.
                case 43: return new global::MessagePack.Formatters.ListFormatter<global::ServerShared.PlayerProfile.Achievement>();
                // This is a different closed type from KeyValuePair<string, long> (20) and from
                // List<KeyValuePair<string, long>> (21), even though all three carry string and
                // long.
                case 44: return new global::MessagePack.Formatters.DictionaryFormatter<string, long>();
                // The array ProfileDTO[] differs from the single ProfileDTO (338) and from the
                // type named ProfileDTOArray (339). All three are separate keys with separate
                // formatters.
                case 45: return new global::MessagePack.Formatters.ArrayFormatter<global::ServerShared.PlayerProfile.ProfileDTO>();
                // Command from DraviBex.SharedLogicBase is key 342 on its own.
                case 46: return new global::MessagePack.Formatters.ListFormatter<global::DraviBex.SharedLogicBase.Command>();
                // The value type byte[] has no entry of its own in this table.
                case 47: return new global::MessagePack.Formatters.DictionaryFormatter<string, byte[]>();
                // PushNotificationData from the Submarines namespace is key 348 on its own, and
                // this list is its only collection form here.
                case 48: return new global::MessagePack.Formatters.ListFormatter<global::Submarines.PushNotificationData>();
                // From key 49 to the end, each case builds a named formatter for one concrete
                // type. The formatter sits under MessagePack.Formatters followed by the type's own
                // namespace, for example S.MatchResult becomes
                // MessagePack.Formatters.S.MatchResultFormatter.
                case 49: return new global::MessagePack.Formatters.S.MatchResultFormatter();
                case 50: return new global::MessagePack.Formatters.S.SubmarineBlueprintTypeFormatter();
                case 51: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.ItemClassFormatter();
                // This EnergyType entry also lets the key type of Dictionary<EnergyType,
                // EnergyState> (case 8) resolve through this table.
                case 52: return new global::MessagePack.Formatters.S.EnergyTypeFormatter();
                // This entry covers MoneyType, the key type of Dictionary<MoneyType, int> in case
                // 11.
                case 53: return new global::MessagePack.Formatters.S.MoneyTypeFormatter();
                case 54: return new global::MessagePack.Formatters.S.EloRatingGameResultFormatter();
                // OfferType, the element type of List<OfferType> in case 23, is resolved here.
                case 55: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.OfferTypeFormatter();
                case 56: return new global::MessagePack.Formatters.S.NetworkTypeFormatter();
                case 57: return new global::MessagePack.Formatters.S.PromoCodeResponseCodeFormatter();
                case 58: return new global::MessagePack.Formatters.S.ResponseCodeFormatter();
                case 59: return new global::MessagePack.Formatters.S.GetProfileByFacebookIdCodeFormatter();
                // Keys 60 to 64 belong to ServerShared.GlobalConflict, so their formatters live
                // under MessagePack.Formatters.ServerShared.GlobalConflict.
                case 60: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.DonationBonusTypeFormatter();
                case 61: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.NodeStatusFormatter();
                case 62: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.StageTypeFormatter();
                case 63: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.PointOfInterestServerLogicFormatter();
                case 64: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.TeamAssignTypeFormatter();
                // This is the single S.Item; the list of items is case 24.
                case 65: return new global::MessagePack.Formatters.S.ItemFormatter();
                case 66: return new global::MessagePack.Formatters.S.AchievementsModule_EquipAchievementFormatter();
                case 67: return new global::MessagePack.Formatters.S.AchievementsModule_UnequipAchievementFormatter();
                // AchievementState, the element type of the list in case 0, is built here.
                case 68: return new global::MessagePack.Formatters.S.AchievementStateFormatter();
                case 69: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.AchievementsModuleStateFormatter();
                // Resolved from typeof(PlayerScores). For example, a call with that type finds key
                // 70 and lands here, while List<PlayerScores> lands at case 1.
                case 70: return new global::MessagePack.Formatters.S.PlayerScoresFormatter();
                // ChestsRewardDef, the element of List<ChestsRewardDef> in case 18, is built here.
                case 71: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.ChestsRewardDefFormatter();
                // MiniAchievement, the element of the list in case 2, is built here.
                case 72: return new global::MessagePack.Formatters.S.MiniAchievementFormatter();
                // BattleResult, the element of the list in case 4, is built here.
                case 73: return new global::MessagePack.Formatters.S.BattleResultFormatter();
                case 74: return new global::MessagePack.Formatters.S.BattleResultsModule_RegisterResultFormatter();
                case 75: return new global::MessagePack.Formatters.S.BattleResultsModule_GiveRewardsFormatter();
                case 76: return new global::MessagePack.Formatters.S.MatchEndFormatter();
                case 77: return new global::MessagePack.Formatters.S.BattleResultsModule_MatchEndFormatter();
                case 78: return new global::MessagePack.Formatters.S.BattleResultsModule_ClaimRewardFormatter();
                // TaggedBattleStat, the element of the list in case 5, is built here.
                case 79: return new global::MessagePack.Formatters.S.TaggedBattleStatFormatter();
                case 80: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.BattleResultsModuleStateFormatter();
                case 81: return new global::MessagePack.Formatters.S.BlueprintModule_AddSubmarineHullBlueprintsFormatter();
                case 82: return new global::MessagePack.Formatters.S.BlueprintModule_AddSubmarineEngineBlueprintsFormatter();
                case 83: return new global::MessagePack.Formatters.S.BlueprintModule_AddSubmarineMainWeaponBlueprintsFormatter();
                case 84: return new global::MessagePack.Formatters.S.BlueprintModule_AddSubmarineSecondWeaponBlueprintsFormatter();
                case 85: return new global::MessagePack.Formatters.S.BlueprintModule_AddSubmarineBlueprintsFormatter();
                case 86: return new global::MessagePack.Formatters.S.SubmarineBlueprintItemFormatter();
                case 87: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.ChestModuleStateFormatter();
                case 88: return new global::MessagePack.Formatters.S.ChestModule_GiveChestByIdFormatter();
                case 89: return new global::MessagePack.Formatters.S.ChestModule_GiveChestByRarityFormatter();
                case 90: return new global::MessagePack.Formatters.S.ConsumableModule_ConsumeModuleFormatter();
                case 91: return new global::MessagePack.Formatters.S.ConsumableModule_EquipModuleFormatter();
                case 92: return new global::MessagePack.Formatters.S.ConsumableModule_UnequipModuleFormatter();
                case 93: return new global::MessagePack.Formatters.S.ConsumableModule_ChangeModuleFormatter();
                case 94: return new global::MessagePack.Formatters.S.ConsumableModule_SpendEmblemsFormatter();
                case 95: return new global::MessagePack.Formatters.S.ConsumableModule_RefillFormatter();
                case 96: return new global::MessagePack.Formatters.S.ConsumableModule_AddModuleFormatter();
                // ConsumableModuleItem, the element of the array in case 12, is built here.
                case 97: return new global::MessagePack.Formatters.S.ConsumableModuleItemFormatter();
                case 98: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.ConsumableModuleStateFormatter();
                case 99: return new global::MessagePack.Formatters.S.DailyRewardModule_ResetRewardsFormatter();
                case 100: return new global::MessagePack.Formatters.S.DailyRewardModule_ClaimRewardsFormatter();
                case 101: return new global::MessagePack.Formatters.S.DailyRewardModule_RefreshFormatter();
                case 102: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.DailyRewardStateFormatter();
                case 103: return new global::MessagePack.Formatters.S.DailyRewardsConcreteModule_ClaimAllRewardsFormatter();
                case 104: return new global::MessagePack.Formatters.S.DailyRewardsConcreteModule_SetDayFormatter();
                case 105: return new global::MessagePack.Formatters.S.DailyRewardsConcreteModule_SetClaimTimeFormatter();
                // EnergyState, the value type of the dictionary in case 8, is built here.
                case 106: return new global::MessagePack.Formatters.S.EnergyStateFormatter();
                case 107: return new global::MessagePack.Formatters.S.EnergyModule_AddEnergyStateFormatter();
                case 108: return new global::MessagePack.Formatters.S.EnergyModule_GetEnergyStateFormatter();
                case 109: return new global::MessagePack.Formatters.S.EnergyModule_GetRestorePriceFormatter();
                case 110: return new global::MessagePack.Formatters.S.EnergyModule_SpendFormatter();
                case 111: return new global::MessagePack.Formatters.S.EnergyModule_BuyFullEnergyFormatter();
                case 112: return new global::MessagePack.Formatters.S.EnergyModule_SetFullEnergyFormatter();
                // EnergyModuleState sits in namespace S, not DraviBex.SharedLogic.Modules like
                // most module states nearby. Its formatter is therefore under
                // MessagePack.Formatters.S, and moving the type to another namespace would change
                // this path too.
                case 113: return new global::MessagePack.Formatters.S.EnergyModuleStateFormatter();
                case 114: return new global::MessagePack.Formatters.S.ExperienceModule_AddExperienceFormatter();
                case 115: return new global::MessagePack.Formatters.S.ExperienceModule_SetLevelFormatter();
                case 116: return new global::MessagePack.Formatters.S.ExperienceModule_LevelClaimedFormatter();
                case 117: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.ExperienceModuleStateFormatter();
                // SeasonEndInfo, the element of the list in case 32, is built here.
                case 118: return new global::MessagePack.Formatters.S.SeasonEndInfoFormatter();
                case 119: return new global::MessagePack.Formatters.S.LeaguesModule_ClaimRewardsFormatter();
                case 120: return new global::MessagePack.Formatters.S.LeaguesModule_ScoreSLFormatter();
                case 121: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.LeaguesStateFormatter();
                case 122: return new global::MessagePack.Formatters.S.LockerModule_UnlockByPremiumFormatter();
                case 123: return new global::MessagePack.Formatters.S.LockerModule_OnSubmarineShownFormatter();
                // The formatter namespace follows the deeper type namespace
                // DraviBex.ConcreteSharedLogic.Modules.LockerModule, one level below the other
                // module formatters.
                case 124: return new global::MessagePack.Formatters.DraviBex.ConcreteSharedLogic.Modules.LockerModule.LockerModuleStateFormatter();
                case 125: return new global::MessagePack.Formatters.S.MigrationModule_OnUserLoginFormatter();
                case 126: return new global::MessagePack.Formatters.S.MoneyModule_BuyMoneyPacketFormatter();
                case 127: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.MoneyModuleStateFormatter();
                case 128: return new global::MessagePack.Formatters.S.MyTestModuleLogic_IncrementMoneyFormatter();
                case 129: return new global::MessagePack.Formatters.S.MyTestModuleLogic_AnotherTestCommandFormatter();
                case 130: return new global::MessagePack.Formatters.S.MyTestModuleLogic_AddByDefinitionFormatter();
                case 131: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.MyTestModuleStateFormatter();
                case 132: return new global::MessagePack.Formatters.S.PerksModule_ChoosePerkFormatter();
                // SubmarineItem, the element of the list in case 25, is built here. It sits
                // between two PerksModule cases because the indices follow the table's order, not
                // the type names.
                case 133: return new global::MessagePack.Formatters.S.SubmarineItemFormatter();
                case 134: return new global::MessagePack.Formatters.S.PerksModule_LevelUpFormatter();
                // PerksBySerial, the element of the list in case 13, is built here.
                case 135: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.PerksBySerialFormatter();
                case 136: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.PerksModuleStateFormatter();
                case 137: return new global::MessagePack.Formatters.S.ObscuredIntDataFormatter();
                case 138: return new global::MessagePack.Formatters.S.ObscuredStringDataFormatter();
                // StringKeyPair, the element of the list in case 16, is built here.
                case 139: return new global::MessagePack.Formatters.S.StringKeyPairFormatter();
                // IntKeyPair, the element of the list in case 15, is built here.
                case 140: return new global::MessagePack.Formatters.S.IntKeyPairFormatter();
                case 141: return new global::MessagePack.Formatters.S.GetVanityStatsFormatter();
                case 142: return new global::MessagePack.Formatters.S.GameSpecificRequestFormatter();
                // VanityTopMessage, the element of the list in case 14, is built here.
                case 143: return new global::MessagePack.Formatters.S.VanityTopMessageFormatter();
                case 144: return new global::MessagePack.Formatters.S.VanityStatsResponseFormatter();
                case 145: return new global::MessagePack.Formatters.S.LegacyUserProfileFormatter();
                case 146: return new global::MessagePack.Formatters.S.EloPlayerFormatter();
                case 147: return new global::MessagePack.Formatters.S.BattleResultMessageFormatter();
                case 148: return new global::MessagePack.Formatters.S.PlanetCommanderStateLogic_SetStateFormatter();
                case 149: return new global::MessagePack.Formatters.S.PlayerIdentity_EquipAvatarFormatter();
                case 150: return new global::MessagePack.Formatters.S.PlayerIdentity_GenerateSecretFormatter();
                case 151: return new global::MessagePack.Formatters.S.PlayerIdentity_SetFirstLoginTimeFormatter();
                case 152: return new global::MessagePack.Formatters.S.PlayerIdentity_SetTimeZoneFormatter();
                case 153: return new global::MessagePack.Formatters.S.PlayerIdentity_SetPlayerNameFormatter();
                case 154: return new global::MessagePack.Formatters.S.PlayerIdentity_SetSocialNetworkNameSLFormatter();
                case 155: return new global::MessagePack.Formatters.S.PlayerIdentity_ResetUserSocialNameFormatter();
                case 156: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.PlayerIdentityStateFormatter();
                case 157: return new global::MessagePack.Formatters.S.PlayerTitlesModule_RemoveCurrentTitleFormatter();
                case 158: return new global::MessagePack.Formatters.S.PlayerTitlesModule_SetTitleFormatter();
                // PlayerTitleState, the element of the list in case 17, is built here.
                case 159: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.PlayerTitleStateFormatter();
                case 160: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.PlayerTitlesModuleStateFormatter();
                case 161: return new global::MessagePack.Formatters.S.RankModule_GiveRankFormatter();
                case 162: return new global::MessagePack.Formatters.S.PremiumModule_BuyPremiumPackageFormatter();
                case 163: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.PremiumModuleStateFormatter();
                case 164: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.PremiumPackDefFormatter();
                case 165: return new global::MessagePack.Formatters.S.PremiumShopModule_SetDeveloperPayloadFormatter();
                case 166: return new global::MessagePack.Formatters.S.UnityPurchaseReceiptFormatter();
                case 167: return new global::MessagePack.Formatters.S.PremiumShopModule_ClaimItemFormatter();
                case 168: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.PremiumShopModuleStateFormatter();
                case 169: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.PremiumShopStateFormatter();
                case 170: return new global::MessagePack.Formatters.S.PromoModule_UsePromoFormatter();
                case 171: return new global::MessagePack.Formatters.S.PromoModuleStateFormatter();
                case 172: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.QuestEventsStateFormatter();
                // QuestState, the element of the list in case 19, is built here.
                case 173: return new global::MessagePack.Formatters.S.QuestStateFormatter();
                case 174: return new global::MessagePack.Formatters.S.QuestStatsFormatter();
                case 175: return new global::MessagePack.Formatters.S.QuestModuleStateFormatter();
                case 176: return new global::MessagePack.Formatters.S.QuestEventsModule_UpdateEventFormatter();
                case 177: return new global::MessagePack.Formatters.S.QuestModule_IncrementQuestByTypeSLFormatter();
                case 178: return new global::MessagePack.Formatters.S.QuestModule_IncrementQuestByIdFormatter();
                case 179: return new global::MessagePack.Formatters.S.QuestModule_GiveQuestRevenueFormatter();
                case 180: return new global::MessagePack.Formatters.S.QuestModule_SetAdsRevenueX2TimeStampFormatter();
                case 181: return new global::MessagePack.Formatters.S.QuestModule_RerollQuestFormatter();
                case 182: return new global::MessagePack.Formatters.S.QuestModule_QuestWatchAdsFormatter();
                case 183: return new global::MessagePack.Formatters.S.RandomModule_RandomFormatter();
                case 184: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.RandomModuleStateFormatter();
                case 185: return new global::MessagePack.Formatters.S.RateGameModule_RateGameLaterFormatter();
                case 186: return new global::MessagePack.Formatters.S.RateGameModule_NeverRateGameFormatter();
                case 187: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.RateGameStateFormatter();
                case 188: return new global::MessagePack.Formatters.S.RouletteEventsModule_SetAdsTimeStampFormatter();
                case 189: return new global::MessagePack.Formatters.S.RouletteEventsModule_StartSeasonFormatter();
                case 190: return new global::MessagePack.Formatters.S.RouletteModule_AddKeysFormatter();
                case 191: return new global::MessagePack.Formatters.S.RouletteModule_OpenBoxFormatter();
                case 192: return new global::MessagePack.Formatters.S.RouletteModule_OpenBoxTypedFormatter();
                case 193: return new global::MessagePack.Formatters.S.RouletteEventsStateFormatter();
                case 194: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.RouletteModuleStateFormatter();
                case 195: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.SettingsModuleStateFormatter();
                case 196: return new global::MessagePack.Formatters.S.SubmarineSpecialOffersModule_UnlockOfferTypeFormatter();
                case 197: return new global::MessagePack.Formatters.S.SubmarineSpecialOffersModule_AddLagueOfferFormatter();
                case 198: return new global::MessagePack.Formatters.S.SubmarineSpecialOffersModule_UpdateOffersFormatter();
                // SpecialOfferState, the element of the list in case 22, is built here.
                case 199: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.SpecialOfferStateFormatter();
                case 200: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.SpecialOffersModuleStateFormatter();
                case 201: return new global::MessagePack.Formatters.S.StorageModule_RemoveItemFormatter();
                case 202: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.StorageModuleStateFormatter();
                case 203: return new global::MessagePack.Formatters.S.SubmarinePremiumShopModule_BuyPremiumItemForHardFormatter();
                case 204: return new global::MessagePack.Formatters.S.SubmarineQuestEvents_EventRewardClaimedFormatter();
                case 205: return new global::MessagePack.Formatters.S.SubmarinesModule_ClaimSubmarineDailyBonusFormatter();
                case 206: return new global::MessagePack.Formatters.S.SubmarinesModule_BuySubmarineFormatter();
                case 207: return new global::MessagePack.Formatters.S.SubmarinesModule_EquipSubmarineFormatter();
                case 208: return new global::MessagePack.Formatters.S.SubmarinesModule_BuyAndEquipSubmarineFormatter();
                case 209: return new global::MessagePack.Formatters.S.SubmarinesModule_SetActiveSubmarineFormatter();
                case 210: return new global::MessagePack.Formatters.S.SubmarinesModule_SaleSubmarineFormatter();
                case 211: return new global::MessagePack.Formatters.S.SubmarinesModule_BuyNextSlotFormatter();
                case 212: return new global::MessagePack.Formatters.S.SubmarinesModule_RecalcFatigueFormatter();
                case 213: return new global::MessagePack.Formatters.S.SubmarinesModule_AddFatigueFormatter();
                case 214: return new global::MessagePack.Formatters.S.SubmarinesModule_ResetFatigueFormatter();
                case 215: return new global::MessagePack.Formatters.S.SubmarinesModule_SetAdsTimeStampFormatter();
                case 216: return new global::MessagePack.Formatters.S.SubmarinesModule_BuyPaidRespawnFormatter();
                case 217: return new global::MessagePack.Formatters.S.SubmarinesModule_NextSubmarineFormatter();
                case 218: return new global::MessagePack.Formatters.S.SubmarinesModule_PrevSubmarineFormatter();
                case 219: return new global::MessagePack.Formatters.S.SubmarinesModuleStateFormatter();
                case 220: return new global::MessagePack.Formatters.S.SubmarineUpgradesModule_TryUpgradeFormatter();
                case 221: return new global::MessagePack.Formatters.S.SubmarineUpgradesModule_TryUpgradeHullFormatter();
                case 222: return new global::MessagePack.Formatters.S.SubmarineUpgradesModule_TryUpgradeEngineFormatter();
                case 223: return new global::MessagePack.Formatters.S.SubmarineUpgradesModule_TryUpgradeMainWeaponFormatter();
                case 224: return new global::MessagePack.Formatters.S.SubmarineUpgradesModule_TryUpgradeSecondWeaponFormatter();
                case 225: return new global::MessagePack.Formatters.S.SubmarineUpgradesModule_TryRefundBlueprintsFormatter();
                case 226: return new global::MessagePack.Formatters.S.SubmarineUpgradesModuleStateFormatter();
                // ConcreteTutorialState, the element of the list in case 26, is built here.
                case 227: return new global::MessagePack.Formatters.S.ConcreteTutorialStateFormatter();
                case 228: return new global::MessagePack.Formatters.S.TutorialModule_SetStepFormatter();
                case 229: return new global::MessagePack.Formatters.S.TutorialModule_SetChapterFormatter();
                case 230: return new global::MessagePack.Formatters.S.TutorialModule_SetFirstBattleFinishedFormatter();
                case 231: return new global::MessagePack.Formatters.S.TutorialModule_SetIsFirstAfterBattleTutorialFormatter();
                case 232: return new global::MessagePack.Formatters.S.TutorialModule_CompleteTutorialByIdSLFormatter();
                case 233: return new global::MessagePack.Formatters.S.TutorialModule_ResetTutorialByIdSLFormatter();
                case 234: return new global::MessagePack.Formatters.S.TutorialStateFormatter();
                // Keys 235 to 264 are PlanetCommanderPlugin.DataTypes types, with formatters under
                // MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.
                case 235: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.SetMatchmakingRemainTimeFormatter();
                case 236: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.LoadLevelFormatter();
                case 237: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.LoadLevelStatusFormatter();
                case 238: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.BeginMatchFormatter();
                case 239: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.StartMatchFormatter();
                case 240: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.UpdateMatchTimerFormatter();
                case 241: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.SuddenDeathFormatter();
                case 242: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.FinishMatchFormatter();
                case 243: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.CapturePointPlayersChangeFormatter();
                case 244: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.CapturePointProgressUpdateFormatter();
                case 245: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.CapturePointParametersFormatter();
                case 246: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.PlayerInfoFormatter();
                case 247: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.BotsWaveEliminatedFormatter();
                case 248: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.ReportNeedBotMmTierFormatter();
                case 249: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.PhotonServerMessageFormatter();
                case 250: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.WaveSpawnedFormatter();
                case 251: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.ReportSubmarineKillScoresFormatter();
                case 252: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.BotSetupFormatter();
                case 253: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.CapturePointPlayerEventFormatter();
                case 254: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.LevelLoadedFormatter();
                case 255: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.ReportShipSlotsFormatter();
                case 256: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.ReportDeathFormatter();
                // BotClientData, the element of the list in case 27, is built here.
                case 257: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.BotClientDataFormatter();
                case 258: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.RequestBotsFormatter();
                case 259: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.ReportLivesCountFormatter();
                case 260: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.ReportKillFormatter();
                case 261: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.ReportAssistFormatter();
                case 262: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.ReportDamageFormatter();
                case 263: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.ReconnectedFormatter();
                case 264: return new global::MessagePack.Formatters.PlanetCommanderPlugin.DataTypes.PhotonClientMessageFormatter();
                // Keys 265 to 323 return to namespace S, so their formatters are again under
                // MessagePack.Formatters.S.
                case 265: return new global::MessagePack.Formatters.S.BenchmarkRequestFormatter();
                case 266: return new global::MessagePack.Formatters.S.DataCollectionFormatter();
                case 267: return new global::MessagePack.Formatters.S.InitRequestFormatter();
                case 268: return new global::MessagePack.Formatters.S.ProcessCommandsBatchRequestFormatter();
                case 269: return new global::MessagePack.Formatters.S.ResetRequestFormatter();
                case 270: return new global::MessagePack.Formatters.S.SetFacebookIdRequestFormatter();
                case 271: return new global::MessagePack.Formatters.S.GetProfileByFacebookIdRequestFormatter();
                case 272: return new global::MessagePack.Formatters.S.GetRandomUserIdsFormatter();
                case 273: return new global::MessagePack.Formatters.S.SyncTimeFormatter();
                case 274: return new global::MessagePack.Formatters.S.ReplaceStateRequestFormatter();
                case 275: return new global::MessagePack.Formatters.S.RegisterPaymentFormatter();
                case 276: return new global::MessagePack.Formatters.S.SendFeedbackFormatter();
                case 277: return new global::MessagePack.Formatters.S.LeaderboardRegisterRecordFormatter();
                case 278: return new global::MessagePack.Formatters.S.LeaderboardGetRankFormatter();
                case 279: return new global::MessagePack.Formatters.S.LeaderboardGetRankTopFormatter();
                case 280: return new global::MessagePack.Formatters.S.LeaderboardGetRankTopChunkFormatter();
                case 281: return new global::MessagePack.Formatters.S.RegisterReplayFormatter();
                case 282: return new global::MessagePack.Formatters.S.GetReplayFormatter();
                case 283: return new global::MessagePack.Formatters.S.GetSeasonFormatter();
                case 284: return new global::MessagePack.Formatters.S.GetInboxFormatter();
                // S.Message, the element of the list in case 31, is built here.
                case 285: return new global::MessagePack.Formatters.S.MessageFormatter();
                case 286: return new global::MessagePack.Formatters.S.SendMessageFormatter();
                case 287: return new global::MessagePack.Formatters.S.LeaderboardGetFacebookFriendsTopFormatter();
                case 288: return new global::MessagePack.Formatters.S.UsePromoFormatter();
                // ServerMessage, the element of the list in case 29, is built here.
                case 289: return new global::MessagePack.Formatters.S.ServerMessageFormatter();
                case 290: return new global::MessagePack.Formatters.S.SendServerMessageFormatter();
                case 291: return new global::MessagePack.Formatters.S.ClearServerMessagesInboxFormatter();
                case 292: return new global::MessagePack.Formatters.S.GetServerMessagesInboxFormatter();
                case 293: return new global::MessagePack.Formatters.S.LeagueRegisterRequestFormatter();
                case 294: return new global::MessagePack.Formatters.S.LeaguePlayerGlobalRankRequestFormatter();
                case 295: return new global::MessagePack.Formatters.S.LeaguePlayerLeagueRankRequestFormatter();
                case 296: return new global::MessagePack.Formatters.S.LeagueDivisionRanksRequestFormatter();
                case 297: return new global::MessagePack.Formatters.S.LeagueTopRequestFormatter();
                case 298: return new global::MessagePack.Formatters.S.LeagueGlobalTopRequestFormatter();
                case 299: return new global::MessagePack.Formatters.S.DefsRequestFormatter();
                case 300: return new global::MessagePack.Formatters.S.DeleteUserRequestFormatter();
                case 301: return new global::MessagePack.Formatters.S.TypedApiCallFormatter();
                case 302: return new global::MessagePack.Formatters.S.RequestFormatter();
                case 303: return new global::MessagePack.Formatters.S.UsePromoResponseFormatter();
                case 304: return new global::MessagePack.Formatters.S.SendMessageResponseFormatter();
                case 305: return new global::MessagePack.Formatters.S.SendServerMessageResponseFormatter();
                case 306: return new global::MessagePack.Formatters.S.ServerMessagesInboxFormatter();
                // LeaderboardRecord, the element of the list in case 30, is built here.
                case 307: return new global::MessagePack.Formatters.S.LeaderboardRecordFormatter();
                case 308: return new global::MessagePack.Formatters.S.SeasonStateFormatter();
                case 309: return new global::MessagePack.Formatters.S.DefsDataFormatter();
                case 310: return new global::MessagePack.Formatters.S.ResponseFormatter();
                case 311: return new global::MessagePack.Formatters.S.SetFacebookIdResponseFormatter();
                case 312: return new global::MessagePack.Formatters.S.GetRandomUserIdsResponseFormatter();
                case 313: return new global::MessagePack.Formatters.S.GetProfileByFacebookIdResponseFormatter();
                case 314: return new global::MessagePack.Formatters.S.LeaderboardGetRankResponseFormatter();
                case 315: return new global::MessagePack.Formatters.S.LeaderboardGetRankTopResponseFormatter();
                case 316: return new global::MessagePack.Formatters.S.LeaderboardGetRankTopChunkResponseFormatter();
                case 317: return new global::MessagePack.Formatters.S.InboxFormatter();
                // LeaguePlayerInfo, the element of the array in case 33, is built here.
                case 318: return new global::MessagePack.Formatters.S.LeaguePlayerInfoFormatter();
                case 319: return new global::MessagePack.Formatters.S.DivisionInfoFormatter();
                case 320: return new global::MessagePack.Formatters.S.LeagueRegisterResponseFormatter();
                case 321: return new global::MessagePack.Formatters.S.LeagueTopResponseFormatter();
                // ConflictResultPoints, the element of the list in case 34, is built here.
                case 322: return new global::MessagePack.Formatters.S.ConflictResultPointsFormatter();
                case 323: return new global::MessagePack.Formatters.S.ConflictResultFormatter();
                // Keys 324 to 335 belong to ServerShared.GlobalConflict. Several of them (325 to
                // 327 and 329 to 332, plus 334) are the element types of the arrays in cases 35 to
                // 42.
                case 324: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.TeamPlayersStatFormatter();
                case 325: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.DonationBonusLevelsFormatter();
                case 326: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.DonationBonusFormatter();
                case 327: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.NodeStateFormatter();
                case 328: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.MapStateFormatter();
                case 329: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.StageDefFormatter();
                case 330: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.PointOfInterestBonusFormatter();
                case 331: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.PointOfInterestFormatter();
                case 332: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.NodeQuestFormatter();
                case 333: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.PlayerStateFormatter();
                case 334: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.TeamStateFormatter();
                case 335: return new global::MessagePack.Formatters.ServerShared.GlobalConflict.GlobalConflictStateFormatter();
                // ServerShared.PlayerProfile.Achievement, the element of the list in case 43, is
                // built here.
                case 336: return new global::MessagePack.Formatters.ServerShared.PlayerProfile.AchievementFormatter();
                case 337: return new global::MessagePack.Formatters.ServerShared.PlayerProfile.PlayerTitleFormatter();
                // The single ProfileDTO, which is also the element of the array in case 45, is
                // built here.
                case 338: return new global::MessagePack.Formatters.ServerShared.PlayerProfile.ProfileDTOFormatter();
                // ProfileDTOArray is a named type of its own, not ProfileDTO[]. Resolving
                // typeof(ProfileDTO[]) lands at case 45 with ArrayFormatter, not here.
                case 339: return new global::MessagePack.Formatters.ServerShared.PlayerProfile.ProfileDTOArrayFormatter();
                // DraviBex.ServerShared is a different namespace from the root ServerShared used
                // by keys 324 to 339. The global:: prefix on both paths keeps the two apart.
                case 340: return new global::MessagePack.Formatters.DraviBex.ServerShared.ServerRequestFormatter();
                case 341: return new global::MessagePack.Formatters.S.CommandContainerFormatter();
                // Command, the element of the list in case 46, is built here.
                case 342: return new global::MessagePack.Formatters.DraviBex.SharedLogicBase.CommandFormatter();
                case 343: return new global::MessagePack.Formatters.DraviBex.SharedLogicBase.CommandBatchFormatter();
                case 344: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.CompositeModuleStateFormatter();
                case 345: return new global::MessagePack.Formatters.DraviBex.SharedLogic.Modules.EmptyStateFormatter();
                case 346: return new global::MessagePack.Formatters.S.ModuleDataFormatter();
                case 347: return new global::MessagePack.Formatters.S.UserProfileFormatter();
                // PushNotificationData, the element of the list in case 48, is built here.
                case 348: return new global::MessagePack.Formatters.Submarines.PushNotificationDataFormatter();
                // 349 is the highest index, which is why the table's capacity of 350 fits exactly.
                // A new type takes index 350 in both the table and this switch.
                case 349: return new global::MessagePack.Formatters.Submarines.PushNotificationsCachedFormatter();
                // No key in the table reaches this branch while every index from 0 to 349 has a
                // case. It only returns null when the table holds an index with no matching case.
                default: return null;
            }
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 612
#pragma warning restore 618
