/*
 * Returns the serialized experiment-group flag set in the Inspector; no method here writes it.
 */
using UnityEngine;

namespace DraviBex.SharedLogic
{
    public class AbTesting : MonoBehaviour
    {
        [SerializeField] private bool _inExperimentGroup;

        public bool IsInExperimentGroup()
        {
            return _inExperimentGroup;
        }
    }
}
