// Stand-in for the engine, not the engine: animation, rendering, on-screen text and buttons, input,
// time and logging, with only the members that src/ calls and the few that a host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class AnimationClip : Object { }

    /// <summary>Clips are known by name; the last one played or faded to is the one playing.</summary>
    public class Animation : Component {
        public string playing { get; private set; }

        public bool Play(string animation) {
            playing = animation;
            return true;
        }

        public void CrossFade(string animation, float fadeLength) => playing = animation;

        public bool IsPlaying(string name) => playing == name;
    }

    public class Texture : Object { }

    public class Material : Object {
        public Texture mainTexture;
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class GUIText : Component {
        public string text;
        public Vector2 pixelOffset;
    }

    public static class GUI {
        /// <summary>True when this frame's left click lies inside the rectangle (origin top left).</summary>
        public static bool Button(Rect position, string text) =>
            Input.clicked && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }

    /// <summary>Set by the host for the coming frame.</summary>
    public static class Input {
        static readonly bool[] held = new bool[3], heldBefore = new bool[3];
        static readonly HashSet<string> pressed = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) => held[button];

        public static bool GetKeyDown(string name) => pressed.Contains(name);

        public static void SetMouseButton(int button, bool down) => held[button] = down;

        public static void PressKey(string name) => pressed.Add(name);

        internal static bool clicked => held[0] && !heldBefore[0];

        internal static void EndFrame() {
            held.CopyTo(heldBefore, 0);
            pressed.Clear();
        }

        internal static void Reset() {
            mousePosition = default;
            Array.Clear(held);
            EndFrame();
        }
    }

    public static class Screen {
        public static int width { get; } = 800;
        public static int height { get; } = 600;
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup => (float)Host.clock;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
