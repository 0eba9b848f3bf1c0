// Stand-in for the engine, not the engine: the scene and the frame loop through which a host runs
// the scripts.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Host {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static double clock;
        internal static int frame;
        const double Early = 1e-6;

        /// <summary>The active objects of the scene.</summary>
        public static List<GameObject> Live => scene.Where(go => go.active).ToList();

        /// <summary>Empties the scene and sets the clock and the input back, for a new scene.</summary>
        public static void Reset() {
            scene.Clear();
            destroys.Clear();
            coroutines.Clear();
            started.Clear();
            touching.Clear();
            clock = 0;
            frame = 0;
            Input.Reset();
        }

        /// <summary>Runs one frame of dt seconds: Awake and Start for new scripts, Update, trigger
        /// enters, due coroutines, OnGUI, then the destroys that are due.</summary>
        public static void Frame(float dt) {
            frame++;
            clock += dt;
            Time.deltaTime = dt;
            var fresh = Scripts().Where(script => !started.Contains(script)).ToList();
            foreach (var script in fresh) Send(script, "Awake");
            foreach (var script in fresh) {
                started.Add(script);
                Send(script, "Start");
            }
            foreach (var script in Scripts().Where(started.Contains)) Send(script, "Update");
            Triggers();
            foreach (var coroutine in coroutines.Where(c => c.frame <= frame && c.due <= clock + Early).ToList()) {
                coroutines.Remove(coroutine);
                if (!coroutine.owner.destroyed) coroutine.Resume();
            }
            foreach (var script in Scripts().Where(started.Contains)) Send(script, "OnGUI");
            foreach (var destroy in destroys.Where(d => d.due <= clock + Early).ToList()) {
                destroys.Remove(destroy);
                Object.DestroyImmediate(destroy.obj);
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Scripts() => Live.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        internal static IEnumerable<BoxCollider> Boxes() =>
            Live.SelectMany(go => go.components.OfType<BoxCollider>()).Where(box => box.size.magnitude > 0);

        /// <summary>Sends OnTriggerEnter, both ways, for each two boxes that begin to overlap.</summary>
        static void Triggers() {
            var boxes = Boxes().ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++) {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (Enumerable.Range(0, 3).Any(axis => a.max[axis] <= b.min[axis] || b.max[axis] <= a.min[axis])) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var script in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, "OnTriggerEnter", b);
                    foreach (var script in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, "OnTriggerEnter", a);
                }
            touching = now;
        }

        /// <summary>Calls the script's method of that name, as the engine finds its messages.</summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args) {
            if (script.destroyed) return;
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
