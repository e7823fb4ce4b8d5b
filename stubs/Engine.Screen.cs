// What a player would see and what the game logs, collected for the host to print after each
// command: log lines, errors, the visible texts that changed, and the clips that started.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EngineStandIn
{
    public static partial class Engine
    {
        public static class Screen
        {
            static readonly List<string> lines = new List<string>();
            static readonly List<Component> texts = new List<Component>();
            static readonly List<string> clipsPlayed = new List<string>();

            /// <summary>Every error and exception the game raised in this run.</summary>
            public static readonly List<string> Errors = new List<string>();

            /// <summary>Every log line of this run, in order.</summary>
            public static readonly List<string> Lines = new List<string>();

            internal static void Clear() { lines.Clear(); texts.Clear(); clipsPlayed.Clear(); Errors.Clear(); Lines.Clear(); }

            internal static void Log(string line) { lines.Add(line); Lines.Add(line); }

            internal static void Error(string line)
            {
                Errors.Add(line);
                Log("error: " + line);
            }

            internal static void Exception(Exception e, MonoBehaviour s, string method)
            {
                Error(e.GetType().Name + " in " + s.GetType().Name + "." + method + " (" + s.name + "): " + e.Message + "\n" + e.StackTrace);
            }

            internal static void TextSet(Component t) { if (!texts.Contains(t)) texts.Add(t); }
            internal static void ClipPlayed(Animation a, string clip) { clipsPlayed.Add(a.name + ": " + clip); }

            /// <summary>Whether a text is on screen: its object is active, its renderer enabled, and no
            /// CanvasGroup above a UI text hides it.</summary>
            public static bool Visible(Component t)
            {
                bool shown = !t.destroyed && t.gameObject.activeInHierarchy && t.gameObject.components.OfType<Renderer>().All(r => r.enabled);
                for (var p = t.transform; p != null && t is UnityEngine.UI.Text; p = p.parent)
                    shown &= p.gameObject.components.OfType<CanvasGroup>().All(c => c.alpha > 0);
                return shown;
            }

            static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

            /// <summary>What changed since the last call: log lines, visible texts that changed ("name: text"),
            /// and clips started ("object: clip").</summary>
            public static (List<string> log, List<string> texts, List<string> clips) Drain()
            {
                var result = (lines.ToList(), texts.Where(Visible).Select(t => Path(t.transform) + ": " + (t is TextMesh m ? m.text : ((UnityEngine.UI.Text)t).text)).ToList(), clipsPlayed.Distinct().ToList());
                lines.Clear(); texts.Clear(); clipsPlayed.Clear();
                return result;
            }
        }
    }
}
