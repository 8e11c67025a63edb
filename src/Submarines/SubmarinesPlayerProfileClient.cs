using System;

namespace Submarines
{
    public class SubmarinesPlayerProfileClient
    {
        /// <summary>
        /// No profile server answers here, so the request fails at once.
        /// </summary>
        public void Get(Guid playerId, Action<bool, SubmarinesPlayerProfile> callback)
        {
            callback(false, null);
        }
    }
}
