// Stand-in for Unity's SceneManager: the host's build list; a load takes effect on the next frame, as in Unity.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => EngineHost.RequestLoad(sceneName);
        /// <summary>
        /// A build index for which EngineHost.SceneName gives null is passed on as its digits, as a
        /// scene name, where Unity reports an invalid index instead.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => EngineHost.RequestLoad(EngineHost.SceneName(sceneBuildIndex) ?? sceneBuildIndex.ToString());
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.RequestLoad(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => EngineHost.RequestLoad(EngineHost.SceneName(sceneBuildIndex) ?? sceneBuildIndex.ToString());
        internal static void RaiseSceneLoaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);
    }
}
