/*
 * Forwards calls to static methods of one fixed Java class, creating and disposing an
 * AndroidJavaClass handle for each call; the generic form returns the Java result converted to the
 * requested type.
 */
using UnityEngine;

public class Android2Java
{
    private const string JavaClass = "com.calvotix.GameUtil";

    public static void CallStatic(string methodName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(JavaClass))
        {
            jc.CallStatic(methodName, args);
        }
    }

    public static ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(JavaClass))
        {
            return jc.CallStatic<ReturnType>(methodName, args);
        }
    }
}
