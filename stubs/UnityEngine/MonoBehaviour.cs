// Stand-in of the Unity engine (UnityEngine.MonoBehaviour) for this build: engine messages found by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnabledState;
        internal bool m_TornDown;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutineNamed(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = MessageCache.Find(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            return StartCoroutineNamed(routine, methodName);
        }

        private Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (m_Destroyed || gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            PlayerLoop.AddCoroutine(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            PlayerLoop.StopCoroutines(this, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_Done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.AddInvoke(this, methodName, time);
        }

        // Calls an engine message (any access, declared on this type or a base) if the type has it.
        internal void SendEngineMessage(string message)
        {
            MethodInfo m = MessageCache.Find(GetType(), message);
            if (m == null)
            {
                return;
            }
            object result;
            try
            {
                result = m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            // A message written as a coroutine (IEnumerator Start) runs as one.
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
            {
                StartCoroutine(routine);
            }
        }

        // Brings Awake/OnEnable/OnDisable in line with the object's active state and enabled flag.
        internal void RefreshState()
        {
            if (m_Destroyed || m_TornDown || gameObject == null || gameObject.m_IsAsset || PlayerLoop.LifecycleSuspended)
            {
                return;
            }
            bool active = gameObject.activeInHierarchy;
            if (active && !m_Awoken)
            {
                m_Awoken = true;
                SendEngineMessage("Awake");
                if (m_Destroyed || m_TornDown)
                {
                    return;
                }
                active = gameObject.activeInHierarchy;
            }
            bool should = active && m_Enabled && m_Awoken;
            if (should && !m_EnabledState)
            {
                m_EnabledState = true;
                SendEngineMessage("OnEnable");
            }
            else if (!should && m_EnabledState)
            {
                m_EnabledState = false;
                SendEngineMessage("OnDisable");
            }
            if (!active)
            {
                PlayerLoop.StopCoroutines(this, null);
            }
        }

        // OnDisable + OnDestroy, once.
        internal void TearDown()
        {
            if (m_TornDown)
            {
                return;
            }
            m_TornDown = true;
            if (m_EnabledState)
            {
                m_EnabledState = false;
                SendEngineMessage("OnDisable");
            }
            if (m_Awoken)
            {
                SendEngineMessage("OnDestroy");
            }
            PlayerLoop.StopCoroutines(this, null);
        }
    }

    internal static class MessageCache
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            lock (s_Cache)
            {
                MethodInfo found;
                if (s_Cache.TryGetValue((type, name), out found))
                {
                    return found;
                }
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition)
                        {
                            found = m;
                            break;
                        }
                    }
                    if (found != null)
                    {
                        break;
                    }
                }
                s_Cache[(type, name)] = found;
                return found;
            }
        }
    }
}
