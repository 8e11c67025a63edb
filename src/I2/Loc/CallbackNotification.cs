using UnityEngine;

namespace I2.Loc
{
	public class CallbackNotification : MonoBehaviour
	{
		/// <summary>
		/// Rewrites MainTranslation in place and does nothing when it is null or empty.
		/// </summary>
		public void OnModifyLocalization()
		{
			// Make sure there is something to parse
			if (string.IsNullOrEmpty(Localize.MainTranslation))
				return;

			// Localize any tag that is in the translation. ie. {PLAYER_COLOR}
			string colorRed = LocalizationManager.GetTermTranslation("Color/Red");
			Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_COLOR}", colorRed);
		}
	}
}
