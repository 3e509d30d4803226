// Stand-in for Unity's scene manager: scenes are built by the code the host registers with Engine.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame every object of the running scene is destroyed and the scene is
        /// built again.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.loading = sceneName;
        }
    }
}
