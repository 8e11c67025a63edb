// Stands in for I2 Localization's resource manager: the list of bundle managers it asks for assets.
using System.Collections.Generic;

namespace I2.Loc
{
    public interface IResourceManager_Bundles
    {
        T LoadFromBundle<T>(string path) where T : UnityEngine.Object;
    }

    public class ResourceManager
    {
        private static ResourceManager _instance;

        public List<IResourceManager_Bundles> mBundleManagers = new List<IResourceManager_Bundles>();

        public static ResourceManager pInstance
        {
            get { return _instance ?? (_instance = new ResourceManager()); }
        }
    }
}
