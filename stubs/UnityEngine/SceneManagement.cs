// Stand-in of the Unity engine (UnityEngine.SceneManagement) for this build: one scene; LoadScene completes at the start of the next frame, LoadSceneAsync at the start of the first frame after allowSceneActivation turns true.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string m_Name;

        public string name
        {
            get { return m_Name ?? ""; }
        }
    }

    public class SceneManager
    {
        private static string s_ActiveName = "";
        private static string s_Pending;
        private static AsyncOperation s_Async;
        private static string s_AsyncName;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { m_Name = s_ActiveName };
        }

        public static void LoadScene(string sceneName)
        {
            s_Pending = sceneName;
        }

        // The scene loads on the first frame after allowSceneActivation turns true.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            s_Async = new AsyncOperation { m_IsDone = false };
            s_AsyncName = sceneName;
            return s_Async;
        }

        // Destroys what is not kept with DontDestroyOnLoad, then reports the new scene.
        internal static void RunPendingLoad()
        {
            if (s_Pending == null && s_Async != null && s_Async.allowSceneActivation)
            {
                s_Pending = s_AsyncName;
                s_Async.m_IsDone = true;
                s_Async = null;
            }
            if (s_Pending == null)
            {
                return;
            }
            string sceneName = s_Pending;
            s_Pending = null;
            foreach (GameObject root in PlayerLoop.Roots())
            {
                if (!root.m_DontDestroyOnLoad)
                {
                    Object.DestroyImmediate(root);
                }
            }
            s_ActiveName = sceneName;
            UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler != null)
            {
                try
                {
                    handler(GetActiveScene(), LoadSceneMode.Single);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void ResetScene()
        {
            s_ActiveName = "";
            s_Pending = null;
            s_Async = null;
        }
    }
}
