/*
 * Carries a Success flag and a new player id string; Response holds one.
 */
namespace S
{
    public class SetFacebookIdResponse
    {
        public bool Success;
        public string NewPlayerId;
    }
}
