/*
 * Lazily creates one hidden, unsaved host GameObject on first call and runs every coroutine passed
 * to Start on it; in play mode the host survives scene loads.
 */
using System.Collections;
using UnityEngine;

namespace I2
{
	public partial class CoroutineManager : MonoBehaviour
	{
		private static CoroutineManager mInstance;

		public static Coroutine Start(IEnumerator coroutine)
		{
			if (mInstance == null)
			{
				var go = new GameObject("_Coroutiner");
				go.hideFlags |= HideFlags.HideAndDontSave;
				mInstance = go.AddComponent<CoroutineManager>();
				if (Application.isPlaying)
					DontDestroyOnLoad(go);
			}

			return mInstance.StartCoroutine(coroutine);
		}
	}
}
