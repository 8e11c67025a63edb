/*
 * Carries one integer level field and no other data or behaviour.
 */
namespace S
{
    public class ExperienceModule_SetLevel
    {
        public int level;
    }
}
