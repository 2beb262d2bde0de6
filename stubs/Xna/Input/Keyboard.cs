// Stand-in for the XNA Framework 3.1 (not the real library): the keyboard, read from the game window.
using System;
using System.Collections.Generic;
using System.Linq;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("XNAseries2.Tests")]

namespace Microsoft.Xna.Framework.Input
{
    // The Windows virtual-key codes (the values Windows Forms' Keys shares).
    public enum Keys
    {
        Enter = 13, Escape = 27, Space = 32, Left = 37, Right = 39,
        A = 65, D = 68, F = 70, S = 83, T = 84, W = 87,
        F1 = 112, F2 = 113, F3 = 114, F4 = 115, F7 = 118,
        LeftShift = 160, RightShift = 161, LeftControl = 162, RightControl = 163, LeftAlt = 164, RightAlt = 165,
    }

    public struct KeyboardState
    {
        readonly Keys[] keys;

        public KeyboardState(params Keys[] keys) { this.keys = (Keys[])keys.Clone(); }

        public bool IsKeyDown(Keys key) => keys != null && Array.IndexOf(keys, key) >= 0;
    }

    public static class Keyboard
    {
        // Keys held, and keys pressed since the last Update (so a press and release that arrive
        // between two Updates are still seen once).
        static readonly HashSet<Keys> held = new HashSet<Keys>(), hit = new HashSet<Keys>();

        // When set (tests), GetState returns it instead of what the window received.
        internal static KeyboardState? State;

        public static KeyboardState GetState() => State ?? new KeyboardState(held.Union(hit).ToArray());

        internal static void EndFrame() => hit.Clear();

        internal static void Clear() { held.Clear(); hit.Clear(); }

        // A WM_KEYDOWN/WM_KEYUP: Shift, Control and Alt are told left from right by the scan code in
        // lParam, which is the X keycode under Mono (62, 105, 108 for the right ones) and the PC scan
        // code on Windows (0x36 right Shift; Control and Alt with the extended-key bit).
        internal static void Receive(int vk, long lParam, bool down)
        {
            int scan = (int)(lParam >> 16) & 0xFF;
            bool ext = (lParam & 0x1000000) != 0;
            Keys key = vk == 16 ? (scan == 62 || scan == 0x36 ? Keys.RightShift : Keys.LeftShift)
                : vk == 17 ? (scan == 105 || ext && scan == 0x1D ? Keys.RightControl : Keys.LeftControl)
                : vk == 18 ? (scan == 108 || ext && scan == 0x38 ? Keys.RightAlt : Keys.LeftAlt)
                : (Keys)vk;
            if (!down) held.Remove(key);
            else if (held.Add(key)) hit.Add(key);
        }
    }
}
