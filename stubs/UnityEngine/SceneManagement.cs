// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). A scene is what the builder the
// host registered under its name makes; scenes load additively on the next frame.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        internal string name;
        internal bool loaded;
    }

    public struct Scene
    {
        internal SceneData data;

        public bool isLoaded { get { return data != null && data.loaded; } }
    }

    public class AsyncOperation { }

    public static class SceneManager
    {
        /// <summary>The scene is built on the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.QueueLoad(sceneName); }

        public static bool UnloadScene(string sceneName) { return Host.Unload(sceneName); }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Host.Unload(sceneName);
            return new AsyncOperation();
        }

        /// <summary>The first loaded scene of that name.</summary>
        public static Scene GetSceneByName(string name) { return new Scene { data = Host.FindScene(name) }; }
    }
}
