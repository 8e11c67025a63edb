// Stands in for Photon PUN's MonoBehaviour with its photonView.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}
