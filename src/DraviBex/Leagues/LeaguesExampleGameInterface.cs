using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace DraviBex.Leagues
{
    /// <summary>
    /// Answers the leagues framework from the game's league defs.
    /// </summary>
    public class LeaguesExampleGameInterface : MonoBehaviour, ILeaguesConcreteGameInterface
    {
        public string GetLeagueName(int leagueLevel)
        {
            var leaguesModule = ContainerHolder.Container.Resolve<LeaguesModule>();
            return leaguesModule != null ? leaguesModule.GetLeagueName(leagueLevel) : null;
        }
    }
}
