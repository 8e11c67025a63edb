/*
 * On first access, pInstance creates a hidden, unsaved GameObject with this component and returns
 * that same instance afterwards; it is not marked DontDestroyOnLoad.
 */
using UnityEngine;

namespace I2.Loc
{
	public partial class CoroutineManager : MonoBehaviour
	{
		private static CoroutineManager mInstance;

		public static CoroutineManager pInstance
		{
			get {
				if (mInstance == null)
				{
					var go = new GameObject("GoogleTranslation");
					go.hideFlags |= HideFlags.HideAndDontSave;
					mInstance = go.AddComponent<CoroutineManager>(); 
				}
				return mInstance;
			}
		}
	}
}
