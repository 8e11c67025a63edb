using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The perks a submarine is offered and has not chosen from yet.
    /// </summary>
    public class PerksBySerial
    {
        public int SerialId;
        public List<string> Perks = new List<string>();
    }
}
