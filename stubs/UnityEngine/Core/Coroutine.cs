// Stand-in for UnityEngine's coroutines and yield instructions, moved on by each host step.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object wait;
        float resumeAt;
        int yieldFrame, yieldPhase;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

        internal bool Ready()
        {
            bool later = Time.frameCount > yieldFrame || Host.phase > yieldPhase;
            switch (wait)
            {
                case WaitForFixedUpdate _: return Host.phase == 1 && later;
                case WaitForEndOfFrame _: return Host.phase == 4 && later;
                default:
                    if (Host.phase != 2 || Time.frameCount <= yieldFrame) return false;
                    if (wait is WaitForSeconds w) return Time.time + 1e-5f >= resumeAt;
                    if (wait is CustomYieldInstruction cy) return !cy.keepWaiting;
                    if (wait is Coroutine co) return co.done;
                    return true;
            }
        }

        internal void MoveNext()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); done = true; return; }
                if (!more) { stack.Pop(); if (stack.Count == 0) { done = true; owner?.coroutines.Remove(this); return; } continue; }
                var cur = top.Current;
                if (cur is IEnumerator e) { stack.Push(e); continue; }
                if (cur is CustomYieldInstruction cy && !cy.keepWaiting) { continue; }
                if (cur is Coroutine c && c.done) continue;
                wait = cur; yieldFrame = Time.frameCount; yieldPhase = Host.phase;
                if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
