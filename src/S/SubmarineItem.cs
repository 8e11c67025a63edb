using System.Collections.Generic;

namespace S
{
    public class SubmarineItem : Item
    {
        public string ItemId;
        public int Level;
        public int FatigueLevel;
        public List<ConsumableModuleItem> Modules = new List<ConsumableModuleItem>();
    }
}
