/*
 * Carries one id string and holds no logic of its own.
 */
namespace S
{
    public class MyTestModuleLogic_AddByDefinition
    {
        public string id;
    }
}
