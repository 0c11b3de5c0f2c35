using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One-shot delayed calls, advanced each frame by Time.deltaTime. Names need not be unique;
/// RemoveTimer removes every timer of that name.
/// </summary>
public class TimerManager : MonoBehaviour
{
    private class Timer
    {
        public string name;
        public float remaining;
        public Action callback;
        public bool removed;
    }

    private static TimerManager instance;

    public static TimerManager ins
    {
        get { return instance; }
    }

    private readonly List<Timer> m_timers = new List<Timer>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// target is the timer's owner (any object); nothing here reads it.
    /// </summary>
    public void AddTimer(object target, string name, float delay, Action callback)
    {
        m_timers.Add(new Timer { name = name, remaining = delay, callback = callback });
    }

    public void AddTimer(object target, string name, float delay, Action<object> callback, object param)
    {
        AddTimer(target, name, delay, () => callback(param));
    }

    public void RemoveTimer(string name)
    {
        for (int i = m_timers.Count - 1; i >= 0; i--)
        {
            if (m_timers[i].name == name)
            {
                m_timers[i].removed = true;
                m_timers.RemoveAt(i);
            }
        }
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        // A snapshot, so callbacks may add or remove timers while these fire; new ones start next frame.
        Timer[] timers = m_timers.ToArray();
        foreach (Timer timer in timers)
        {
            if (timer.removed)
            {
                continue;
            }
            timer.remaining -= deltaTime;
            if (timer.remaining > 0f)
            {
                continue;
            }
            timer.removed = true;
            m_timers.Remove(timer);
            try
            {
                if (timer.callback != null)
                {
                    timer.callback();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
