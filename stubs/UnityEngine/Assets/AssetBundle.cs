// Stand-in for the Unity engine's AssetBundle (not the engine): bundles hold no assets here, so loads give null.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal AssetBundle() { }

        public Object LoadAsset(string name, System.Type type) { return null; }

        public T LoadAsset<T>(string name) where T : Object { return null; }

        public AssetBundleRequest LoadAssetAsync(string name, System.Type type)
        {
            AssetBundleRequest request = new AssetBundleRequest();
            request.Complete();
            return request;
        }

        public string[] GetAllAssetNames() { return new string[0]; }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get { return null; } }
    }
}
