// Stand-in for the game engine (UnityEngine.SceneManagement, UnityEngine.Networking): scene loading
// through Engine, and a web request that reads file:// and http:// addresses.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadAsync(sceneName); }

        internal static void Loaded(string path)
        {
            if (sceneLoaded != null) sceneLoaded(new Scene { name = Path.GetFileName(path) }, LoadSceneMode.Single);
        }
        internal static void Clear() { sceneLoaded = null; }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
    }

    public class UnityWebRequest
    {
        static HttpClient myClient = new HttpClient();
        string myUrl;
        Task<byte[]> myTask;

        public DownloadHandler downloadHandler { get; private set; } = new DownloadHandler();
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { myUrl = uri }; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Uri _uri = new Uri(myUrl);
            if (!_uri.IsFile) myTask = myClient.GetByteArrayAsync(_uri);
            else
            {
                try { myTask = Task.FromResult(File.ReadAllBytes(_uri.LocalPath)); }
                catch (Exception e) { myTask = Task.FromException<byte[]>(e); }
            }
            return new UnityWebRequestAsyncOperation { myRequest = this };
        }

        internal bool Finished()
        {
            if (!myTask.IsCompleted) return false;
            if (myTask.IsFaulted) error = myTask.Exception.InnerException.Message;
            else downloadHandler.data = myTask.Result;
            return true;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest myRequest;
        public override bool isDone { get { return myDone || (myDone = myRequest.Finished()); } }
    }
}
