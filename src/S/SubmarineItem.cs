using System.Collections.Generic;

namespace S
{
    public class SubmarineItem
    {
        public int SerialId;
        public string ItemId;
        public int Level;
        public List<ConsumableModuleItem> Modules = new List<ConsumableModuleItem>();
    }
}
