/*
 * Holds two request slots, a SetFacebookIdRequest and a GetProfileByFacebookIdRequest, both null
 * until set.
 */
namespace S
{
    public class Request
    {
        public SetFacebookIdRequest SetFacebookIdRequest;
        public GetProfileByFacebookIdRequest GetProfileByFacebookIdRequest;
    }
}
