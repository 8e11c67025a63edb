/*
 * Two serializable inspector entries. One maps an offer type to an icon sprite; the other maps it
 * to four UI colors, for the title text, title image, timer image and info image.
 */
using System;
using DraviBex;
using DraviBex.PremiumShop;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using DraviBex.ServerClientUtils;
using Analytics;
using CommonShared;
using DG.Tweening;
using DraviBex.SDK.ProductAdapter;
using SpriteGlow;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Sprite = UnityEngine.Sprite;
using UnityDI;

namespace Submarines
{
    [Serializable]
    public class SpecialOffersIcon
    {
        public OfferType type;
        public Sprite icon;

        /// <summary>
        /// The parameterless constructors seed new entries with SaleOff and either a null icon or
        /// all-white colors.
        /// </summary>
        public SpecialOffersIcon()
        {
            type = OfferType.SaleOff;
            icon = null;
        }
    }

    [Serializable]
    public class SpecialOffersColors
    {
        public OfferType type;
        public Color titleTextColor;
        public Color titleImageColor;
        public Color timeImageColor;
        public Color infoImageColor;

        public SpecialOffersColors()
        {
            type = OfferType.SaleOff;
            titleTextColor = Color.white;
            titleImageColor = Color.white;
            timeImageColor = Color.white;
            infoImageColor = Color.white;
        }
    }
}
