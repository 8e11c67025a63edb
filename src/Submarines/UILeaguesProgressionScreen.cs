/*
 * Each time the screen is enabled, hides every image in the serialized list and then shows only
 * the one whose index equals the league level taken from the base leaderboard screen.
 */
using System.Collections.Generic;
using DraviBex;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    class UILeaguesProgressionScreen : UiLeaderboardScreen
    {
        protected override void OnEnable()
        {
            base.OnEnable();

            foreach (var image in _selectedImage)
            {
                image.gameObject.SetActive(false);
            }
            
            SetSelectedImage(_leagueLevel);
        }

        private void SetSelectedImage(int numLevel)
        {
            // A level equal to or above the list's count leaves every image hidden.
            if (numLevel < _selectedImage.Count)
            {
                _selectedImage[numLevel].gameObject.SetActive(true);
            }
        }

        [SerializeField]
        private List<Image> _selectedImage = new List<Image>();
    }
}
