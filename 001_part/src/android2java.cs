using UnityEngine;

public class Android2Java
{
    private const string JavaClass = "com.calvotix.GameUtil";

    public static void CallStatic(string methodName, params object[] args)
    {
    }

    public static ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
    {
        ReturnType type = default(ReturnType);
        return type;
    }
}
