// The engine stand-in's animation clips: the host gives a clip its length, wrap mode and events (a
// method name at a time, as the clips made in the editor call the game's scripts). Each frame every
// playing state of an enabled Animation on an active object advances by deltaTime * speed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EngineStandIn
{
    public static partial class Engine
    {
        public static class Clips
        {
            sealed class Clip
            {
                public float length = 1f;
                public WrapMode wrap = WrapMode.Default;
                public readonly List<(float time, string method)> events = new List<(float, string)>();
            }

            static readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();

            /// <summary>Called whenever a state's time changes (by play or set by a script): the animation,
            /// the state, the normalized time before and after.</summary>
            public static Action<Animation, AnimationState, float, float> OnTimeChanged;

            internal static void Clear() { clips.Clear(); OnTimeChanged = null; }

            static Clip Get(string name)
            {
                if (!clips.TryGetValue(name, out var c)) clips[name] = c = new Clip();
                return c;
            }

            /// <summary>Defines a clip by name (clips are shared by every object that plays them).</summary>
            public static void Define(string name, float length = 1f, WrapMode wrap = WrapMode.Default)
            {
                var c = Get(name);
                c.length = length;
                c.wrap = wrap;
            }

            /// <summary>Puts an event on a clip: passing that time sends the method to the object's scripts.</summary>
            public static void Event(string clip, float time, string method) { Get(clip).events.Add((time, method)); }

            internal static float Length(string name) { return clips.TryGetValue(name, out var c) ? c.length : 1f; }
            internal static WrapMode Wrap(string name) { return clips.TryGetValue(name, out var c) ? c.wrap : WrapMode.Default; }

            internal static void Moved(Animation a, AnimationState s, float before, bool playing)
            {
                float length = s.length;
                if (playing && clips.TryGetValue(s.name, out var c))
                {
                    float lo = Math.Min(before, s.timeValue), hi = Math.Max(before, s.timeValue);
                    foreach (var e in c.events.ToList())
                    {
                        bool passed = s.timeValue >= before ? e.time > lo && e.time <= hi : e.time >= lo && e.time < hi;
                        if (passed && !a.destroyed) a.gameObject.SendMessage(e.method, SendMessageOptions.DontRequireReceiver);
                    }
                }
                OnTimeChanged?.Invoke(a, s, before / length, s.timeValue / length);
            }

            internal static void Advance()
            {
                var playing = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animation>())
                    .Where(a => a.enabled).SelectMany(a => a.states.Where(s => s.playing).Select(s => (a, s))).ToList();
                foreach (var (a, s) in playing)
                {
                    if (!s.playing || s.speed == 0) continue;
                    float before = s.timeValue, length = s.length;
                    float t = before + Time.deltaTime * s.speed;
                    bool ended = false;
                    if (s.wrapMode == WrapMode.Loop)
                    {
                        s.timeValue = t;
                        Moved(a, s, before, true);
                        if (t > length || t < 0) { s.timeValue = ((t % length) + length) % length; }
                        continue;
                    }
                    if (t >= length && s.speed > 0) { t = length; ended = true; }
                    if (t <= 0 && s.speed < 0) { t = 0; ended = true; }
                    s.timeValue = t;
                    Moved(a, s, before, true);
                    if (ended && s.wrapMode != WrapMode.ClampForever)
                    {
                        s.playing = false;
                        s.timeValue = 0;
                    }
                }
            }
        }
    }
}
