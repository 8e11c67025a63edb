using UnityEngine;

namespace I2.Loc
{
	public partial class Example_LocalizedString : MonoBehaviour
	{
		public LocalizedString _MyLocalizedString;

		/// <summary>
		/// The first log passes the object itself, the second casts it to string.
		/// </summary>
		void Start()
		{
			// Giving it a string
			_MyLocalizedString = "Term1";

			// Display the translation on the console
			Debug.Log(_MyLocalizedString);

			// Giving it another translation
			_MyLocalizedString = "Term2";

			// Display the translation on the console
			Debug.Log((string)_MyLocalizedString);
		}
	}
}
