/*
 * A holder for a list of notification records; the list starts null.
 */
using System.Collections.Generic;

namespace Submarines
{
    public class PushNotificationsCached
    {
        public List<PushNotificationData> Notifications;
    }
}
