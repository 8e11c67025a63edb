// Stand-in for the engine's coroutines and yield instructions.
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
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSecondsRealtime(float time)
        {
            _seconds = time;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> _running = new List<Coroutine>();

        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _root;
        internal string _method;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private bool _done;
        private int _frame;
        private float _time;
        private float _realtime;
        private bool _endOfFrame;
        private Coroutine _awaited;
        private AsyncOperation _operation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _root = routine;
            _stack.Push(routine);
        }

        internal static void Start(Coroutine c)
        {
            _running.Add(c);
            c.Advance();
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in _running.ToArray())
            {
                if (c._owner == (object)owner && match(c))
                {
                    c.Finish();
                }
            }
        }

        internal static void Clear()
        {
            _running.Clear();
        }

        // Runs the coroutines whose wait is over: the frame's pass, or its end-of-frame pass.
        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine c in _running.ToArray())
            {
                if (c._done)
                {
                    continue;
                }
                if (c._owner._destroyed || !c._owner.gameObject.activeInHierarchy)
                {
                    c.Finish();
                }
                else if (c._endOfFrame == endOfFrame && c.Ready())
                {
                    c.Advance();
                }
            }
        }

        private bool Ready()
        {
            return Time.frameCount >= _frame && Time.time >= _time && Time.unscaledTime >= _realtime
                && (_awaited == null || _awaited._done) && (_operation == null || _operation.isDone);
        }

        private void Finish()
        {
            _done = true;
            _running.Remove(this);
        }

        private void Advance()
        {
            _awaited = null;
            _operation = null;
            _endOfFrame = false;
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (_done)
                {
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _frame = Time.frameCount + 1;
                _time = 0f;
                _realtime = 0f;
                if (y is WaitForSeconds w)
                {
                    _time = Time.time + w._seconds;
                }
                else if (y is WaitForSecondsRealtime r)
                {
                    _realtime = Time.unscaledTime + r._seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    _endOfFrame = true;
                    _frame = Engine.InFrame ? Time.frameCount : Time.frameCount + 1;
                }
                else if (y is Coroutine c)
                {
                    _awaited = c;
                }
                else if (y is AsyncOperation op)
                {
                    _operation = op;
                }
                return;
            }
            Finish();
        }
    }
}
