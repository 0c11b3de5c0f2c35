/*
 * Singleton MonoBehaviour that runs coroutines for callers that have no scene object of their own
 * and forwards delayed actions to TimerManager.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CoroutineManager : MonoBehaviour
{
    private static CoroutineManager instance;

    public static CoroutineManager ins
    {
        get { return instance; }
    }

    void Awake()
    {
        // The most recent Awake wins, and ins stays null until some instance has awoken.
        instance = this;
    }

    public void StartLoader(IEnumerator loader)
    {
        StartCoroutine(loader);
    }

    public void StopCoroutineEx(string _routine)
    {
        if (ins != null && _routine != null)
        {
            StopCoroutine(_routine);
        }
    }

    public void DelayInvoke(Action action, float delaySeconds)
    {
        TimerManager.ins.AddTimer(this, string.Empty, delaySeconds, action);
    }
}
