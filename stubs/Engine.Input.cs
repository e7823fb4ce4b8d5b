// The engine stand-in's input: the host taps, holds and types as a player would. A tap presses on
// one frame and releases on the next, over the object of that name (Physics.Raycast hits it while it
// is active with an enabled collider); the back key is released on one frame.
using System;
using UnityEngine;

namespace EngineStandIn
{
    public static partial class Engine
    {
        internal static class Taps
        {
            internal static void BeginFrame() { }

            internal static void EndFrame()
            {
                Input.down = Input.up = Input.backUp = false;
                if (!Input.held) Pointer = null;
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
