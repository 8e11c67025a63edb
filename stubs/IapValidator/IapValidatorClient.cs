// Stand-in for the receipt validation server's client: the server can't be reached, so no receipt is valid.
using System;
using UnityEngine.Purchasing;

namespace IapValidator
{
    public class IapValidatorClient
    {
        public IapValidatorClient(string url)
        {
        }

        public void ValidateReceipt(Product product, Action<Product, IapValidateResult> callback)
        {
            callback(product, new IapValidateResult());
        }
    }
}
