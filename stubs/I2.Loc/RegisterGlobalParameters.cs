// Stands in for I2 Localization's base of the components that give global parameter values.
using UnityEngine;

namespace I2.Loc
{
    public class RegisterGlobalParameters : MonoBehaviour
    {
        // The value of the parameter, null where this component has none.
        public virtual string GetParameterValue(string ParamName)
        {
            return null;
        }
    }
}
