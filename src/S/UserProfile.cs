/*
 * Pairs a player Guid with string-keyed byte arrays; the dictionary starts null.
 */
using System;
using System.Collections.Generic;

namespace S
{
    public class UserProfile
    {
        public Guid PlayerId;
        public Dictionary<string, byte[]> ModulesDict;
    }
}
