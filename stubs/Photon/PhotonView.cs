// Stands in for Photon PUN's PhotonView: an RPC runs the [PunRPC] methods of this object's behaviours here.
using System.Reflection;

public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID;
    public int ownerId;
    public bool isMine = true;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        foreach (var behaviour in GetComponents<UnityEngine.MonoBehaviour>())
        {
            var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.IsDefined(typeof(PunRPC), true))
            {
                method.Invoke(behaviour, parameters.Length == 0 ? null : parameters);
            }
        }
    }
}

public enum PhotonTargets
{
    All
}

[System.AttributeUsage(System.AttributeTargets.Method)]
public class PunRPC : System.Attribute
{
}
