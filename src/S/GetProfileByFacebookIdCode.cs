/*
 * Two result codes: Success is zero and UserNotFound is one.
 */
namespace S
{
    public enum GetProfileByFacebookIdCode
    {
        Success,
        UserNotFound
    }
}
