/*
 * Carries a single packet id string and holds no logic of its own.
 */
namespace S
{
    public class MoneyModule_BuyMoneyPacket
    {
        public string packetId;
    }
}
