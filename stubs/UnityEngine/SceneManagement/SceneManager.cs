// Stand-in for Unity's UnityEngine.SceneManagement: no scene file is read; sceneLoaded is raised on
// every level load so that the host creates that scene's objects, as Unity would load them.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void Loaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
        internal static void Clear() { sceneLoaded = null; }
    }
}
