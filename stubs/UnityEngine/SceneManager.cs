// Stand-in for Unity's UnityEngine.SceneManagement: the active scene's name and LoadScene, which runs
// the set-up the host registered with Engine.RegisterScene (the engine is not rebuilt).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        // Ends the current scene's objects and runs the new scene's set-up; called during a frame,
        // the switch happens at the end of that frame.
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
