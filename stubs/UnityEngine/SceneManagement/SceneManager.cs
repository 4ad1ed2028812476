// Stands in for the Unity engine: UnityEngine.SceneManagement.SceneManager.
// Host hook: SceneManager.SceneContentProvider (Action<Scene>) is called on the frame a scene loads, with that scene
// active, so the host can create the scene's root objects; the scene is then marked loaded and sceneLoaded is raised.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly List<SceneData> scenes = new List<SceneData>();
        private static readonly List<Action> pending = new List<Action>();
        private static SceneData active;
        private static SceneData dontDestroy;

        public static Action<Scene> SceneContentProvider;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetSceneByName(string name) => new Scene(scenes.LastOrDefault(s => s.name == name));

        public static bool SetActiveScene(Scene scene)
        {
            if (scene.Data == null || !scene.isLoaded)
            {
                return false;
            }
            active = scene.Data;
            return true;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        /// <summary>
        /// Any scene name is accepted and loaded here, whereas Unity logs an error and loads
        /// nothing for a scene that is not in the build.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var scene = new SceneData { name = sceneName };
            scenes.Add(scene);
            pending.Add(() => Load(scene, mode));
        }

        private static void Load(SceneData scene, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData other in scenes.ToArray())
                {
                    if (other != scene)
                    {
                        Unload(other);
                    }
                }
            }
            SceneData previous = active;
            active = scene;
            try
            {
                SceneContentProvider?.Invoke(new Scene(scene));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            scene.loaded = true;
            if (mode == LoadSceneMode.Additive && previous != null && previous.loaded && scenes.Contains(previous))
            {
                active = previous;
            }
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    handler(new Scene(scene), mode);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.Data == null || !scenes.Contains(scene.Data))
            {
                return null;
            }
            var op = new AsyncOperation();
            op.activate = () => Unload(scene.Data);
            pending.Add(op.Finish);
            return op;
        }

        private static void Unload(SceneData scene)
        {
            if (!scenes.Remove(scene))
            {
                return;
            }
            foreach (GameObject root in new Scene(scene).GetRootGameObjects())
            {
                Lifecycle.DestroyNow(root);
            }
            scene.loaded = false;
            if (active == scene)
            {
                active = scenes.FirstOrDefault(s => s.loaded);
            }
        }

        internal static SceneData ActiveSceneData()
        {
            if (active == null)
            {
                active = new SceneData { name = "", loaded = true };
                scenes.Add(active);
            }
            return active;
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root)
        {
            dontDestroy = dontDestroy ?? new SceneData { name = "DontDestroyOnLoad", loaded = true };
            root.sceneData = dontDestroy;
        }

        internal static void RunPending()
        {
            Action[] now = pending.ToArray();
            pending.Clear();
            foreach (Action a in now)
            {
                a();
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            pending.Clear();
            active = null;
            dontDestroy = null;
            sceneLoaded = null;
        }
    }
}
