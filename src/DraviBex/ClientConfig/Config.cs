/*
 * Settings asset holding a URL string and a local-state flag.
 */
using UnityEngine;

namespace DraviBex.ClientConfig
{
    public class Config : ScriptableObject
    {
        public string IapValidatorUrl = "";
        public bool UseLocalState = true;
    }
}
