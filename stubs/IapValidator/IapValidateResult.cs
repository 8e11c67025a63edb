// Stand-in for the receipt validation server's answer.
namespace IapValidator
{
    public class IapValidateResult
    {
        public bool IsValid;
        public bool IsTest;
    }
}
