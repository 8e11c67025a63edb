/*
 * Writes the round clock, the sudden-death marker, two team scores and the result text into
 * serialized UI fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// The battle's clock and scores; slot 0 is the local team.
    /// </summary>
    public class ScoreUIBehaviour : MonoBehaviour
    {
        [SerializeField]
        private Text _roundTimeText;
        [SerializeField]
        private GameObject _suddenDeath;
        [SerializeField]
        private Text _team0ScoreText;
        [SerializeField]
        private Text _team1ScoreText;
        [SerializeField]
        private Text _resultText;

        /// <summary>
        /// Minutes and seconds, for example 95 as "1:35".
        /// </summary>
        public void SetRoundTime(int seconds, bool suddenDeath)
        {
            // Integer division gives whole minutes and the remainder gives zero-padded seconds, so
            // 605 becomes "10:05" and 59 becomes "0:59".
            _roundTimeText.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
            _suddenDeath.SetActive(suddenDeath);
        }

        /// <summary>
        /// Any slot other than 0, not only 1, writes to the second team's text.
        /// </summary>
        public void SetTeamScore(int slot, int score)
        {
            (slot == 0 ? _team0ScoreText : _team1ScoreText).text = score.ToString();
        }

        public void ShowMatchResults(MatchResult result)
        {
            // Shows the enum member's name as it stands, for example "WIN".
            _resultText.text = result.ToString();
        }
    }
}
