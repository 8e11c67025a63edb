/*
 * Holds two response slots, a SetFacebookIdResponse and a GetProfileByFacebookIdResponse, both
 * null until set.
 */
namespace S
{
    public class Response
    {
        public SetFacebookIdResponse SetFacebookIdResponse;
        public GetProfileByFacebookIdResponse GetProfileByFacebookIdResponse;
    }
}
