using UnityEngine;

namespace DraviBex.Leagues
{
    public class LeaguesExampleGameInterface : MonoBehaviour, ILeaguesConcreteGameInterface
    {
    }
}
