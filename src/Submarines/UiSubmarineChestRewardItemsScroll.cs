/*
 * Once a final reward exists, moves the reward strip from its start position left by the full
 * scroll length and zeroes the remaining length. For example, start x 0 and length 1200 ends at x
 * -1200.
 */
using DraviBex.Chests;
using DraviBex.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;
using DraviBex;
using Random = UnityEngine.Random;

namespace Submarines
{
    public class UiSubmarineChestRewardItemsScroll : ChestRewardItemsScroll
    {
        protected override void ClampToFinalReward()
        {
            if (_actualRewardItem == null) return;

            _scrollRect.content.localPosition = _startPos;

            var pos = _startPos;
            pos.x -= _startScrollLength;


            _scrollRect.content.localPosition = pos;
            _scrollLength = 0;
        }
    }
}
