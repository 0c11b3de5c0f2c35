/// <summary>
/// Logging wrappers used by the framework; they write through UnityEngine.Debug.
/// </summary>
public static class MyDebug
{
    public static void Log(string message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void LogError(string message)
    {
        UnityEngine.Debug.LogError(message);
    }
}
