// Stand-in for the Unity engine's SceneManager (own code, not Unity's): asynchronous loads are
// carried out by the Host's player loop after Host.LoadDelay seconds.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.QueueLoad(sceneBuildIndex); }
    }
}
