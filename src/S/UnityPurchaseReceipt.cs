using Newtonsoft.Json;

namespace S
{
    public class UnityPurchaseReceipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;

        /// <summary>
        /// Reads the store's receipt JSON; an empty receipt gives an empty one.
        /// </summary>
        public static UnityPurchaseReceipt FromString(string receipt)
        {
            return string.IsNullOrEmpty(receipt) ? new UnityPurchaseReceipt() : JsonConvert.DeserializeObject<UnityPurchaseReceipt>(receipt);
        }
    }
}
