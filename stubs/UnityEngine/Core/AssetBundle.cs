// Stands in for the Unity engine: UnityEngine.AssetBundle; a bundle loads when its file exists and holds nothing more.
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private AssetBundle()
        {
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest();
            request.activate = () => request.bundle = File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
            Resources.Enqueue(request);
            return request;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle bundle;

        public AssetBundle assetBundle => this.bundle;
    }
}
