/*
 * Serializable pairs that link a submarine type or a faction to a sprite for inspector setup. Each
 * GetSprite returns its own entry's sprite, whatever value is passed.
 */
using DraviBex.SharedLogic.Modules;
using UnityEngine;

namespace Submarines
{
    [System.Serializable]
    public class SubmarineTypeSprite
    {
        public SubmarineType type = 0;
        public Sprite sprite = null;

        public Sprite GetSprite(SubmarineType t) => sprite;
    }

    [System.Serializable]
    public class SubmarineFactionSprites
    {
        public SubmarineFaction faction = 0;
        public Sprite sprite = null;

        public Sprite GetSprite(SubmarineFaction f) => sprite;
    }
}
