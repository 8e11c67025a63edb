// Stands in for Anti-Cheat Toolkit's ObscuredInt: the value is held as it is.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private int _value;

        public int GetDecrypted()
        {
            return _value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt { _value = value };
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value._value;
        }
    }
}
