/*
 * Three seconds after Start, and every three seconds after that, switches to the next language in
 * the list, wrapping at the end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public class ToggleLanguage : MonoBehaviour
	{
		void Start()
		{
			Invoke(nameof(test), 3.0f);
		}

		void test ()
		{
			List<string> languages = LocalizationManager.GetAllLanguages();
			int pos = languages.IndexOf(LocalizationManager.CurrentLanguage);
			// An unknown current language restarts at index 0; with three languages and the
			// current one at index 2, (2+1)%3 gives 0.
			if (pos < 0) pos = 0;
			else pos = (pos + 1) % languages.Count;
			LocalizationManager.CurrentLanguage = languages[pos];


			Invoke(nameof(test), 3.0f);
		}
	}
}
