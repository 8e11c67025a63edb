/*
 * Pairs a submarine's SubmarineId with a fatigue level value.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineFatigueDef
    {
        public string SubmarineId;
        public int FatigueLvl;
    }
}
