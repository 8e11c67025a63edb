using System;

namespace Dodgeball.Tools.BotBehaviour
{
    /// <summary>
    /// Player levels from MinLvl to MaxLvl, both included.
    /// </summary>
    [Serializable]
    public struct PlayerLvlRange
    {
        public int MinLvl;
        public int MaxLvl;

        public PlayerLvlRange(int minLvl, int maxLvl)
        {
            MinLvl = minLvl;
            MaxLvl = maxLvl;
        }
    }
}
