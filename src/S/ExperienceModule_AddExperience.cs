/*
 * Holds one integer delta; this type places no limit on its sign.
 */
namespace S
{
    public class ExperienceModule_AddExperience
    {
        public int delta;
    }
}
