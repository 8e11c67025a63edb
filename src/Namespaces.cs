// Namespaces that the game's files name in using lines and that hold nothing the build uses.
namespace DraviBex.SharedLogicDefinitions { }
namespace DesertWars { }
namespace LanlaLor { }
namespace Utils { }
namespace SharedLogicClient.Battle.Matchmaking { }
namespace Submarines.Localization { }
namespace SubmarinesBattle { }
namespace DraviBex.ChatClient { }
namespace Devdog.SciFiDesign.UI { }
namespace UnityEngine.SocialPlatforms.GameCenter { }
namespace DraviBex.SharedLogic.ExperimentSystem { }
namespace Devdog.General.ThirdParty.UniLinq { }
namespace Sirenix.Serialization { }
