/*
 * Relays each given achievement to OnAchievement subscribers; the empty default delegate lets it
 * fire with none.
 */
using System;

namespace Submarines
{
    public static class MiniAchievementsController
    {
        public static event Action<MiniAchivements> OnAchievement = delegate { };

        public static void GiveAchievement(MiniAchivements achievement)
        {
            OnAchievement(achievement);
        }
    }
}
