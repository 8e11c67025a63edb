/*
 * Records each distinct non-null PlayerController that is added, in the order added, and answers
 * whether it holds any attacker or a given one. Nothing is ever removed from the list.
 */
using System.Collections.Generic;

namespace Submarines
{
    /// <summary>
    /// The players who have hit a ship.
    /// </summary>
    public class AttackerController
    {
        private readonly List<PlayerController> _attackers = new List<PlayerController>();

        public bool HasAttackers
        {
            get { return _attackers.Count > 0; }
        }

        public void AddAttacker(PlayerController attacker)
        {
            // Because of the Contains check, adding the same attacker twice changes nothing.
            if (attacker != null && !_attackers.Contains(attacker))
            {
                _attackers.Add(attacker);
            }
        }

        public bool HasAttacker(PlayerController player)
        {
            return player != null && _attackers.Contains(player);
        }
    }
}
