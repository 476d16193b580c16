// Stand-in for UnityEngine.SceneManagement: LoadScene asks Engine to unload the scene's objects (all but those
// kept with DontDestroyOnLoad) and to run the builder that the host registered for the scene, at the frame's end.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(Engine.SceneName(sceneBuildIndex) ?? "#" + sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}
