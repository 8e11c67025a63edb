/*
 * Resolves two fixed global parameter names to constant values; any other name yields null.
 */
namespace I2.Loc
{
	public class GlobalParametersExample : RegisterGlobalParameters
	{
		public override string GetParameterValue(string ParamName)
		{
			if (ParamName == "WINNER")
				return "Morgan";

			if (ParamName == "NUM PLAYERS")
				return 5.ToString();

			return null;
		}
	}
}
