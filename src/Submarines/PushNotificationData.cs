/*
 * One notification record: its id, def id and a timestamp.
 */
namespace Submarines
{
    public class PushNotificationData
    {
        public int NotificationId;
        public string DefId;
        public long Timestamp;
    }
}
