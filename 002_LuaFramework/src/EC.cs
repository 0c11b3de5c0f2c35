/*
 * Provides a static, string-keyed message bus. Listeners are registered for a message name, either
 * with an object argument or with none, and dispatch calls every listener registered under that
 * name. A separate table holds at most one callback per name, and call invokes it and returns its
 * result. The three tables are static and shared, so a listener stays registered until it is
 * removed explicitly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class EC
{
    public static Dictionary<string, List<Action<object>>> msgHandler1 = new Dictionary<string, List<Action<object>>>();
    public static Dictionary<string, List<Action>> msgHandler0 = new Dictionary<string, List<Action>>();

    private static Dictionary<string, ECCallBack> callBackDictionary = new Dictionary<string, ECCallBack>();

    /// <summary>
    /// The same handler is first removed and then appended, so registering it twice leaves only one
    /// entry, now moved to the end. Because dispatch runs the list backwards, that handler then
    /// runs first. Delegates are compared by target and method, so a fresh lambda never matches an
    /// earlier one.
    /// </summary>
    public static void AddListener(string msg, Action<object> handler)
    {
        if (!msgHandler1.ContainsKey(msg))
        {
            msgHandler1[msg] = new List<Action<object>>();
        }

        RemoveListener(msg, handler);

        msgHandler1[msg].Add(handler);
    }

    public static void AddListener(string msg, Action handler)
    {
        if (!msgHandler0.ContainsKey(msg))
        {
            msgHandler0[msg] = new List<Action>();
        }

        RemoveListener(msg, handler);

        msgHandler0[msg].Add(handler);
    }

    /// <summary>
    /// Only one callback is kept per name. A second registration logs a warning and replaces the
    /// first.
    /// </summary>
    public static void AddCallBack(string msg, ECCallBack fun)
    {
        if (callBackDictionary.ContainsKey(msg))
        {
            MyDebug.Log(msg + "回调被覆盖, 请检查");
        }
        callBackDictionary[msg] = fun;
    }

    /// <summary>
    /// Stops after the first matching entry, relying on AddListener never storing the same handler
    /// twice. The list for the key stays in place even when it becomes empty.
    /// </summary>
    public static void RemoveListener(string msg, Action<object> handler)
    {
        if (msgHandler1.ContainsKey(msg))
        {
            List<Action<object>> list = msgHandler1[msg];

            for (int i = list.Count - 1; i >= 0; i--)
            {
                Action<object> fun = list[i];
                if (fun == handler)
                {
                    int index = list.IndexOf(fun);
                    if (index != -1)
                    {
                        list.RemoveAt(index);
                    }
                    break;
                }
            }
        }
    }

    public static void RemoveListener(string msg, Action handler)
    {
        if (msgHandler0.ContainsKey(msg))
        {
            List<Action> list = msgHandler0[msg];

            for (int i = list.Count - 1; i >= 0; i--)
            {
                Action fun = list[i];
                if (fun == handler)
                {
                    int index = list.IndexOf(fun);
                    if (index != -1)
                    {
                        list.RemoveAt(index);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Iterates backwards over a copy, so later-added handlers run first and each runs at most once;
    /// a handler removed during dispatch is not called after its removal.
    /// </summary>
    public static void dispatch(string msg, object param)
    {
        if (msgHandler1.ContainsKey(msg))
        {
            List<Action<object>> list = new List<Action<object>>(msgHandler1[msg]);

            for (int i = list.Count - 1; i >= 0; i--)
            {
                Action<object> fun = list[i];
                if (msgHandler1[msg].Contains(fun))
                {
                    fun(param);
                }
            }
        }

    }

    /// <summary>
    /// Uses the same copy and Contains pattern as the overload with a parameter, so it has the same
    /// order and removal behaviour.
    /// </summary>
    public static void dispatch(string msg)
    {
        if (msgHandler0.ContainsKey(msg))
        {
            List<Action> list = new List<Action>(msgHandler0[msg]);

            for (int i = list.Count - 1; i >= 0; i--)
            {
                Action fun = list[i];
                if (msgHandler0[msg].Contains(fun))
                {
                    fun();
                }
            }
        }

    }

    /// <summary>
    /// Returns null when no callback is registered, so the caller cannot tell that case from a
    /// callback that itself returns null.
    /// </summary>
    public static object call(string msg, object param)
    {
        if (callBackDictionary.ContainsKey(msg))
        {
            ECCallBack fun = callBackDictionary[msg];
            return fun(param);
        }
        return null;
    }

}
