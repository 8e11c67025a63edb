/*
 * Pairs a result code with the profile as a byte array.
 */
namespace S
{
    public class GetProfileByFacebookIdResponse
    {
        public GetProfileByFacebookIdCode ResultCode;
        public byte[] Profile;
    }
}
