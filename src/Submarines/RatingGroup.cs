/*
 * Serializable inspector record for one rating group: a rating value, a percent to display, an
 * icon, a colour, a rarity and a default flag.
 */
using UnityEngine;

namespace Submarines
{
    [System.Serializable]
    public class RatingGroup
    {
        public float Rating;
        public int PercentToDisplay;
        public Sprite Icon;
        public Color Color;
        public int Rarity;
        public bool Default;
    }

}
