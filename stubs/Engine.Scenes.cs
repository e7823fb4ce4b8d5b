// The engine stand-in's scenes: the host registers a builder per scene name; loading a scene removes
// every object not kept with DontDestroyOnLoad, builds the new one and sets loadedLevelName. A load
// asked for during a frame happens at the end of that frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EngineStandIn
{
    public static partial class Engine
    {
        public static class Scenes
        {
            static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
            static string pending;
            static AsyncOperation pendingOperation;

            internal static void Clear() { builders.Clear(); pending = null; pendingOperation = null; Application.loadedLevelName = string.Empty; }

            public static void Register(string scene, Action build) { builders[scene] = build; }

            internal static AsyncOperation Load(string scene)
            {
                pending = scene;
                pendingOperation = new AsyncOperation { readyAtFrame = int.MaxValue };
                return pendingOperation;
            }

            /// <summary>Loads a scene now (the host's start uses this for the first scene).</summary>
            public static void LoadNow(string scene)
            {
                if (!builders.TryGetValue(scene, out var build)) throw new ArgumentException("no scene named " + scene);
                foreach (var g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Remove(g);
                removedNames.Clear();
                invokes.RemoveAll(i => i.owner.destroyed);
                Application.loadedLevelName = scene;
                Debug.Log("scene loaded: " + scene);
                Build(() => { build(); return 0; });
            }

            internal static void LoadPending()
            {
                if (pending == null) return;
                string scene = pending;
                var op = pendingOperation;
                pending = null;
                LoadNow(scene);
                op.readyAtFrame = Frame;
            }
        }
    }
}
