namespace Dodgeball.Photon.Room
{
    /// <summary>
    /// A behaviour of a networked object, reaching the object's view for its RPCs.
    /// </summary>
    public class RegistredPunBehaviour : global::Photon.MonoBehaviour
    {
    }
}
