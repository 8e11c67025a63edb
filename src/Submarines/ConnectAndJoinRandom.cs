using UnityEngine;

namespace Submarines
{
    public class ConnectAndJoinRandom : MonoBehaviour
    {
        /// <summary>
        /// The id of the room last joined.
        /// </summary>
        public static string RoomId;
    }
}
