// Stands in for the Internet Reachability Verifier component.
public class InternetReachabilityVerifier : UnityEngine.MonoBehaviour
{
}
