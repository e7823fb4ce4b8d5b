// The engine stand-in's input: the host taps, holds and types as a player would. A tap presses on
// one frame and releases on the next, over the object of that name (Physics.Raycast hits it while it
// is active with an enabled collider, and a UI button's click runs); the back key is released on one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EngineStandIn
{
    public static partial class Engine
    {
        internal static class Taps
        {
            internal static void EndFrame()
            {
                Input.down = Input.up = Input.backUp = false;
                if (!Input.held) Pointer = null;
            }
        }

        static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

        /// <summary>Makes the object a UI button (the editor wires its click to a script's method): a tap on
        /// it calls the action while it is active and no CanvasGroup above it blocks it.</summary>
        public static void Button(GameObject g, Action onClick) { buttons[g] = onClick; }

        static void Click(string name)
        {
            foreach (var b in buttons.ToList())
            {
                if (b.Key.name != name || !b.Key.activeInHierarchy) continue;
                bool open = true;
                for (var t = b.Key.transform; t != null; t = t.parent)
                    foreach (var c in t.gameObject.components.OfType<CanvasGroup>()) open &= c.interactable && c.blocksRaycasts;
                if (open) b.Value();
            }
        }

        /// <summary>Presses on the object of that name for one frame and releases it on the next.</summary>
        public static void Tap(string name) { Hold(name, 0); }

        /// <summary>Presses on the object, holds it for that many seconds of game time, then releases it.</summary>
        public static void Hold(string name, float seconds)
        {
            Pointer = name;
            Input.down = Input.held = true;
            Step();
            for (int i = 0; i < (int)Math.Round(seconds / FrameTime); i++) Step();
            Pointer = name;
            Input.held = false;
            Input.up = true;
            Click(name);
            Step();
        }

        /// <summary>The phone's back key.</summary>
        public static void Back()
        {
            Input.backUp = true;
            Step();
        }

        /// <summary>Types the text into the open keyboard and closes it with done.</summary>
        public static void Type(string text)
        {
            var k = TouchScreenKeyboard.open;
            if (k == null) { Debug.Log("no keyboard is open"); return; }
            k.text = text;
            Step();
            k.active = false;
            Step();
        }
    }
}
