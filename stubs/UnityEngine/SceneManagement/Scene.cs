// Stands in for the Unity engine: UnityEngine.SceneManagement.Scene and LoadSceneMode.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    internal sealed class SceneData
    {
        private static int nextHandle = 1;
        internal readonly int handle = nextHandle++;
        internal string name;
        internal bool loaded;
    }

    public struct Scene
    {
        private readonly SceneData data;

        internal Scene(SceneData data) => this.data = data;

        internal SceneData Data => this.data;
        public string name => this.data?.name;
        public bool isLoaded => this.data != null && this.data.loaded;

        /// <summary>
        /// A scene with no data gives an empty array here, whereas Unity throws an
        /// ArgumentException for a scene that is not valid.
        /// </summary>
        public GameObject[] GetRootGameObjects() => this.Roots().ToArray();

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            rootGameObjects.AddRange(this.Roots());
        }

        private IEnumerable<GameObject> Roots()
        {
            SceneData d = this.data;
            return d == null ? Enumerable.Empty<GameObject>() : Lifecycle.AllGameObjects.Where(g => g && g.transform.parent == null && g.sceneData == d);
        }

        public override bool Equals(object other) => other is Scene s && s.data == this.data;
        public override int GetHashCode() => this.data?.handle ?? 0;
    }
}
