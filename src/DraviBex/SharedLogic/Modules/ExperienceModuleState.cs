namespace DraviBex.SharedLogic.Modules
{
    public class ExperienceModuleState
    {
        public int Experience;
        public int Level = 1;
    }
}
