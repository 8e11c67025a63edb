using UnityEngine;

namespace I2.Loc
{
	public partial class dfSetLanguage : MonoBehaviour
	{
		public string Language;

		/// <summary>
		/// An unknown Language value is ignored and the current language stays.
		/// </summary>
		void OnClick ()			// df's button is just another component that have an OnClick message
		{						// Not to mention that this script can control any!
			if (LocalizationManager.HasLanguage (Language))
				LocalizationManager.CurrentLanguage = Language;
		}
	}
}
