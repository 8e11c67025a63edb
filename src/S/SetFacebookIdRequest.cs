/*
 * Carries a Facebook id string and a Forced flag; Request holds one of these.
 */
namespace S
{
    public class SetFacebookIdRequest
    {
        public string FacebookId;
        public bool Forced;
    }
}
