// Stands in for the Unity engine's scene loading: the objects of the scene that leaves are
// destroyed, and the host's part builds those of the new one, as its scene file would.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Every object not kept by DontDestroyOnLoad leaves, then Player.sceneBuilder builds the
        /// objects of sceneName.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Player.Unload(false);
            active = new Scene { name = sceneName };
            if (Player.sceneBuilder != null)
            {
                Player.sceneBuilder(sceneName);
            }
        }
    }
}
