// Stand-in of the Unity engine (coroutines and yield instructions) for this build: stepped by PlayerLoop.RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// An operation here is done from creation, while a Unity operation reports done only once
        /// its work has finished.
        /// </summary>
        internal bool m_IsDone = true;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        /// <summary>
        /// This is only stored in the stub, while in Unity a false value holds a scene load at 0.9
        /// progress until it is set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame,
            Seconds,
            EndOfFrame,
            Www,
            Routine
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal WWW m_WaitWww;
        internal Coroutine m_WaitRoutine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (m_Done)
            {
                return false;
            }
            if (m_Wait == Wait.EndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || PlayerLoop.FrameCount <= m_WaitFrame)
            {
                return false;
            }
            switch (m_Wait)
            {
                case Wait.Seconds:
                    return Time.time >= m_WaitUntil;
                case Wait.Www:
                    return m_WaitWww.isDone;
                case Wait.Routine:
                    return m_WaitRoutine.m_Done;
                default:
                    return true;
            }
        }

        // Runs the routine up to its next yield.
        internal void Step()
        {
            while (!m_Done)
            {
                if (m_Owner == null)
                {
                    m_Done = true;
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0)
                    {
                        m_Done = true;
                    }
                    continue;
                }
                object y = top.Current;
                m_WaitFrame = PlayerLoop.FrameCount;
                if (y is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds)
                {
                    m_Wait = Wait.Seconds;
                    m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    m_Wait = Wait.EndOfFrame;
                }
                else if (y is WWW)
                {
                    m_Wait = Wait.Www;
                    m_WaitWww = (WWW)y;
                }
                else if (y is Coroutine)
                {
                    m_Wait = Wait.Routine;
                    m_WaitRoutine = (Coroutine)y;
                }
                else
                {
                    // Any other yielded value, including an AsyncOperation, waits a single frame
                    // here, while Unity resumes after an AsyncOperation only once it is done.
                    m_Wait = Wait.Frame;
                }
                return;
            }
        }
    }
}
