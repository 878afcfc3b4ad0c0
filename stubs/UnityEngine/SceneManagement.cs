// Stand-in for Unity's scene management (UnityEngine.SceneManagement), written from the game's calls: scenes are
// the host's registered builders (Host.AddScene); loading one destroys every object not kept by DontDestroyOnLoad,
// builds the scene, wakes its scripts and fires sceneLoaded.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal readonly int handle;

        internal Scene(int handle, string name, int buildIndex)
        {
            this.handle = handle;
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }

        /// <summary>The scene's objects without a parent, in creation order.</summary>
        public GameObject[] GetRootGameObjects()
        {
            var roots = new List<GameObject>();
            foreach (var go in Engine.objects)
                if (!go.m_Destroyed && go.sceneHandle == handle && go.transform.parent == null) roots.Add(go);
            return roots.ToArray();
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => Engine.activeScene;

        /// <summary>Loads at the end of the current frame (at once when the host calls it between frames).</summary>
        public static void LoadScene(string sceneName)
        {
            int index = Index(sceneName);
            if (index >= 0) Engine.RequestLoad(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (Check(sceneBuildIndex)) Engine.RequestLoad(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = Index(sceneName);
            return index >= 0 ? Async(index) : null;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Check(sceneBuildIndex) ? Async(sceneBuildIndex) : null;

        static AsyncOperation Async(int index)
        {
            var op = new AsyncOperation { sceneIndex = index };
            Engine.asyncLoads.Add(op);
            return op;
        }

        static int Index(string sceneName)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return index;
        }

        static bool Check(int index)
        {
            if (index >= 0 && index < Engine.scenes.Count) return true;
            Debug.LogError("Cannot load scene: Invalid scene index " + index);
            return false;
        }

        internal static void RaiseSceneLoaded(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (var handler in sceneLoaded.GetInvocationList())
            {
                // Always passes Single, since this stub has no additive loading, unlike Unity.
                try { ((UnityAction<Scene, LoadSceneMode>)handler)(scene, LoadSceneMode.Single); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }
    }
}
