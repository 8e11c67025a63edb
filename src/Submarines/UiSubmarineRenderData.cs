/*
 * Maps a submarine faction to its UI tint: white for Barons, red for Companions, and light blue
 * from 0–255 RGB 13, 183, 255 for Emperial. Any other value gets white.
 */
using DraviBex.SharedLogic.Modules;
using UnityEngine;

namespace Submarines
{
    public static class UiSubmarineRenderData
    {
        public static Color GetFactionColour(SubmarineFaction faction)
        {
            switch (faction)
            {
                case SubmarineFaction.Barons:
                    return Color.white;
                case SubmarineFaction.Companions:
                    return Color.red;
                case SubmarineFaction.Emperial:
                    return new Color(13f / 255, 183f / 255, 1, 1);
            }
            
            return Color.white;
        }
    }
}
