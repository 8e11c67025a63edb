using UnityEngine;

namespace DraviBex.ServerClientUtils
{
    /// <summary>
    /// Steps the request queue each frame: its answers, time-outs and retries.
    /// </summary>
    public class NetworkState : MonoBehaviour
    {
        public RequestQueue RequestQueue { get; set; }

        private void Update()
        {
            if (RequestQueue != null)
            {
                RequestQueue.Update();
            }
        }
    }
}
