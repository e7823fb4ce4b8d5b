// The engine stand-in's coroutines: a routine runs at once up to its first yield, then resumes
// after the frame's Updates (null, WaitForSeconds in scaled time, a nested routine, a web request or
// an async operation) or at the end of the frame (WaitForEndOfFrame). Routines stop with their
// script's object, by name, or all at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EngineStandIn
{
    public static partial class Engine
    {
        internal static class Coroutines
        {
            sealed class Routine
            {
                public MonoBehaviour owner;
                public IEnumerator body;
                public string name;
                public Coroutine handle = new Coroutine();
                public object waitingOn;
                public float resumeAt;
                public int lastFrame;
                public bool done;
            }

            static readonly List<Routine> routines = new List<Routine>();

            internal static void Clear() { routines.Clear(); }

            internal static Coroutine Start(MonoBehaviour owner, IEnumerator body, string name)
            {
                var r = new Routine { owner = owner, body = body, name = name };
                routines.Add(r);
                Advance(r);
                return r.handle;
            }

            internal static void Stop(MonoBehaviour owner, string name)
            {
                foreach (var r in routines.Where(r => r.owner == owner && (name == null || r.name == name))) r.done = true;
                routines.RemoveAll(r => r.done);
            }

            static bool Alive(Routine r)
            {
                return !r.done && !r.owner.destroyed && r.owner.gameObject.activeInHierarchy;
            }

            static void Advance(Routine r)
            {
                bool more;
                r.lastFrame = Frame;
                try
                {
                    more = r.body.MoveNext();
                }
                catch (Exception e)
                {
                    Screen.Exception(e, r.owner, r.name ?? "coroutine");
                    more = false;
                }
                if (!more) { r.done = true; return; }
                object y = r.body.Current;
                r.waitingOn = y;
                if (y is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                else if (y is IEnumerator nested) r.waitingOn = Start(r.owner, nested, null);
            }

            static bool Ready(Routine r, bool endOfFrame)
            {
                object y = r.waitingOn;
                if (y is WaitForEndOfFrame) return endOfFrame;
                if (endOfFrame || r.lastFrame == Frame) return false;
                if (y is WaitForSeconds) return Time.time >= r.resumeAt;
                if (y is Coroutine c) return !routines.Any(o => o.handle == c && Alive(o));
                if (y is AsyncOperation a) return a.isDone;
                return true;
            }

            /// <summary>Resumes the routines whose wait is over; those started during this pass wait for the next.</summary>
            internal static void Resume(bool endOfFrame)
            {
                foreach (var r in routines.ToList())
                {
                    if (!Alive(r)) { r.done = true; continue; }
                    if (Ready(r, endOfFrame)) Advance(r);
                }
                routines.RemoveAll(r => r.done || !Alive(r));
            }
        }
    }
}
