/*
 * Keeps itself listed in the shared ResourceManager's bundle managers while enabled; the Contains
 * check stops repeated enables from adding duplicates.
 */
using UnityEngine;

namespace I2.Loc
{
	public class RegisterBundlesManager : MonoBehaviour, IResourceManager_Bundles
	{
		public void OnEnable()
		{
			if (!ResourceManager.pInstance.mBundleManagers.Contains(this))
				ResourceManager.pInstance.mBundleManagers.Add(this);
		}

		public void OnDisable()
		{
			ResourceManager.pInstance.mBundleManagers.Remove(this);
		}

		public T LoadFromBundle<T>(string path) where T : UnityEngine.Object
		{
			return null;
		}
	}
}
