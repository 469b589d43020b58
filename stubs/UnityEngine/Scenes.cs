// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): scenes are those that the
// engine's part registered in build order; a load takes effect at the start of the next frame. It is not
// the engine.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveSceneName };
    }
}
