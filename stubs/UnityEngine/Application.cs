// Stand-in of the Unity engine (Application, Debug, Time, Input, Screen, PlayerPrefs, AndroidJavaClass) for this build.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_DataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        private static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-persistent");

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        // Raised by Debug for each line it writes.
        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static string dataPath
        {
            get { return s_DataPath; }
            // Unity's Application.dataPath can only be read; this stub also lets it be set.
            set { s_DataPath = value; }
        }

        // Created on first use, so it is always writable.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        // Stand-in only: true once Quit() was called (the host decides what to do; the process keeps running).
        public static bool isQuitRequested { get; private set; }

        public static void Quit()
        {
            isQuitRequested = true;
            Debug.Log("Application.Quit");
        }

        internal static void ResetQuit()
        {
            isQuitRequested = false;
        }

        // The stack trace is the exception's, else that of Debug's caller.
        internal static void RaiseLog(string condition, Exception exception, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, exception != null ? exception.StackTrace : new System.Diagnostics.StackTrace(3, true).ToString(), type);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write("", message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine("Exception: " + exception);
            Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception, LogType.Exception);
        }

        private static void Write(string prefix, object message, LogType type)
        {
            string text = Convert.ToString(message);
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(text, null, type);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        // Stand-in only: GetKeyDown(key) is true during the next PlayerLoop.RunFrame.
        public static void PressKey(KeyCode key)
        {
            s_Pending.Add(key);
        }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Pending);
            s_Pending.Clear();
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
        }

        internal static void Clear()
        {
            s_Pending.Clear();
            s_Down.Clear();
        }
    }

    public static class Screen
    {
        public static Resolution currentResolution
        {
            // This stub always answers 1920 by 1080, where Unity reports the display's actual
            // resolution.
            get { return new Resolution { width = 1920, height = 1080 }; }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this process's memory and are lost when it ends, unlike Unity's
        /// PlayerPrefs, which keeps them between runs.
        /// </summary>
        private static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            string value;
            return s_Values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            s_Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return s_Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            s_Values.Remove(key);
        }

        public static void DeleteAll()
        {
            s_Values.Clear();
        }
    }

    // There is no Java VM here: a call that returns a value answers default.
    public class AndroidJavaObject : IDisposable
    {
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string m_ClassName;

        public AndroidJavaClass(string className)
        {
            m_ClassName = className;
        }

        // Logs the call with its class, method and arguments.
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaClass " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }
}
