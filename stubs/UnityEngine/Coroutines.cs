// Stand-in for the Unity engine: coroutines and what they can wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Waits for seconds of game time (Host.Step).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly double m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = Host.Exact(seconds); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>A running coroutine. A yielded null (or any other value) resumes on the next frame,
    /// WaitForSeconds after game time, an IEnumerator runs nested at once, a Coroutine or an
    /// AsyncOperation resumes when done.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool m_Done;
        object wait;
        double resumeAt;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            stack.Push(routine);
        }

        internal void Stop() { m_Done = true; }

        internal bool Ready()
        {
            if (Host.frame <= yieldFrame) { return false; }
            switch (wait)
            {
                case WaitForSeconds _: return Host.now + 1e-9 >= resumeAt;
                case Coroutine c: return c.m_Done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Advance()
        {
            while (!m_Done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    m_Done = true;
                    Debug.LogException(e);
                    return;
                }
                if (m_Done) { return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { m_Done = true; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = y;
                yieldFrame = Host.frame;
                if (y is WaitForSeconds w) { resumeAt = Host.now + w.m_Seconds; }
                return;
            }
        }
    }
}
