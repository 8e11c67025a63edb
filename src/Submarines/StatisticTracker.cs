/*
 * Keeps float counters by string key in one dictionary, each created on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Named counters of this run; a counter not yet added to reads 0.
    /// </summary>
    public class StatisticTracker : MonoBehaviour
    {
        public class Label
        {
            public float _value;
        }

        private readonly Dictionary<string, Label> _labels = new Dictionary<string, Label>();

        public Label GetLabel(string key)
        {
            Label label;
            // A missing key gets a new Label that is stored before it is returned, so GetLabel
            // never returns null and a new counter reads 0.
            if (!_labels.TryGetValue(key, out label))
            {
                label = new Label();
                _labels[key] = label;
            }
            return label;
        }

        public void AddStatisticValue(string key, float value)
        {
            // Adds to the running total; a negative value lowers it.
            GetLabel(key)._value += value;
        }
    }
}
