// Stand-in of the Unity engine's frame loop for this build (stand-in only: the host calls RunFrame; Unity has no such public class).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        private sealed class DestroyEntry
        {
            public Object target;
            public float due;
            public int frame;
        }

        private sealed class Suspension : IDisposable
        {
            public void Dispose()
            {
                s_Suspended--;
            }
        }

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
        private static readonly List<Func<bool>> s_Tickers = new List<Func<bool>>();
        private static int s_Suspended;
        private static bool s_InFrame;

        internal static int FrameCount;

        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            s_InFrame = true;
            try
            {
                FrameCount++;
                Time.deltaTime = deltaTime;
                Time.time += deltaTime;
                Input.BeginFrame();
                SceneManagement.SceneManager.RunPendingLoad();

                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (!mb.m_Started && mb.m_EnabledState && !mb.m_Destroyed)
                    {
                        mb.m_Started = true;
                        mb.SendEngineMessage("Start");
                    }
                }
                // This loop sends Update and OnGUI but no FixedUpdate or LateUpdate, which Unity
                // also calls.
                SendToStarted("Update");
                // OnGUI is sent once per frame with no event here; Unity calls it at least twice a
                // frame, for layout and repaint, and again for each input event.
                SendToStarted("OnGUI");
                ResumeCoroutines(false);
                RunInvokes();
                foreach (Func<bool> ticker in s_Tickers.ToArray())
                {
                    bool keep;
                    try
                    {
                        keep = ticker();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        keep = false;
                    }
                    if (!keep)
                    {
                        s_Tickers.Remove(ticker);
                    }
                }
                ResumeCoroutines(true);
                RunDestroys();
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
                s_Objects.RemoveAll(g => g.m_Destroyed);
                s_Coroutines.RemoveAll(c => c.m_Done);
            }
            finally
            {
                Input.EndFrame();
                s_InFrame = false;
            }
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && mb.m_EnabledState && !mb.m_Destroyed)
                {
                    mb.SendEngineMessage(message);
                }
            }
        }

        public static void RunFrames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame(deltaTime);
            }
        }

        public static bool RunUntil(Func<bool> done, float seconds, float deltaTime = 1f / 60f)
        {
            float end = Time.time + seconds;
            while (!done())
            {
                if (Time.time >= end)
                {
                    return done();
                }
                RunFrame(deltaTime);
                Thread.Sleep(1);
            }
            return true;
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null)
                {
                    Object.DestroyImmediate(go);
                }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Tickers.Clear();
            FrameCount = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Application.platform = RuntimePlatform.WindowsPlayer;
            Application.ResetQuit();
            Input.Clear();
            SceneManagement.SceneManager.ResetScene();
            Resources.ClearCache();
        }

        internal static bool LifecycleSuspended
        {
            get { return s_Suspended > 0; }
        }

        internal static IDisposable SuspendLifecycle()
        {
            s_Suspended++;
            return new Suspension();
        }

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void Register(MonoBehaviour mb)
        {
            s_Behaviours.Add(mb);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed)
                {
                    yield return go;
                }
            }
        }

        internal static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in SceneObjects())
            {
                if (go.transform.m_Parent == null)
                {
                    roots.Add(go);
                }
            }
            return roots;
        }

        internal static void MoveToEnd(GameObject go)
        {
            if (s_Objects.Remove(go))
            {
                s_Objects.Add(go);
            }
        }

        internal static void AddTicker(Func<bool> ticker)
        {
            s_Tickers.Add(ticker);
        }

        internal static void AddCoroutine(Coroutine co)
        {
            s_Coroutines.Add(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (ReferenceEquals(co.m_Owner, owner) && (methodName == null || co.m_MethodName == methodName))
                {
                    co.m_Done = true;
                }
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.Ready(endOfFrame))
                {
                    co.Step();
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            s_Invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time });
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.due > Time.time)
                {
                    continue;
                }
                s_Invokes.Remove(e);
                if (e.target == null)
                {
                    continue;
                }
                MethodInfo m = MessageCache.Find(e.target.GetType(), e.method);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                try
                {
                    m.Invoke(e.target, null);
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogException(ex.InnerException ?? ex);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_Destroys.Add(new DestroyEntry { target = obj, due = Time.time + t, frame = s_InFrame ? FrameCount : FrameCount + 1 });
        }

        private static void RunDestroys()
        {
            foreach (DestroyEntry e in s_Destroys.ToArray())
            {
                if (e.frame > FrameCount || e.due > Time.time + 1e-5f)
                {
                    continue;
                }
                s_Destroys.Remove(e);
                try
                {
                    Object.DestroyImmediate(e.target);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }
    }
}
