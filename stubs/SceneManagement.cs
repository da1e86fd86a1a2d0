// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): a load takes effect at the end
// of the frame, when StandIn.Host lays out what was registered for that scene name (an empty scene
// where nothing was). Not Unity's code.
using StandIn;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Host.LoadScene(sceneName, operation);
            return operation;
        }
    }
}
