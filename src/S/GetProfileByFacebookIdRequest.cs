/*
 * Holds one FacebookId string, null until a caller assigns it.
 */
namespace S
{
    public class GetProfileByFacebookIdRequest
    {
        public string FacebookId;
    }
}
