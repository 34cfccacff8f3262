// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// Coroutines and the things a coroutine may yield. EngineLoop runs them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Something a coroutine waits on until it is done (a download).
    internal interface IEngineWait
    {
        bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine, Other }

        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_root;
        internal readonly string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal Wait m_wait;
        internal float m_resumeAt;
        internal Coroutine m_waitRoutine;
        internal IEngineWait m_waitOther;
        internal int m_lastStepFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            m_owner = owner;
            m_root = root;
            m_methodName = methodName;
            m_stack.Push(root);
        }
    }
}
