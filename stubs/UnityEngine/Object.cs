// Stand-in for the engine, not the engine: scene objects, their components and transforms, with
// only the members that the scripts in src/ call and the few that a host needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>Copies a GameObject with its components and their field values; references to
        /// the original or its components point at the copy's own.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            // Only a GameObject can be copied here, without its children, and the copy is always
            // active; Unity copies any Object with its children and keeps the original's active
            // state.
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            var own = new Dictionary<Object, Object> { [source] = copy, [source.transform] = copy.transform };
            foreach (var component in source.components.Skip(1)) {
                var clone = component.CopyTo(copy);
                own[component] = clone;
                copy.components.Add(clone);
            }
            foreach (var component in copy.components.Skip(1))
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && own.TryGetValue(value, out var mine))
                            field.SetValue(component, mine);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => Host.destroys.Add((obj, Host.clock + t));

        public static void DestroyImmediate(Object obj) {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is GameObject go) {
                // Scripts get OnDisable only; Unity also sends OnDestroy.
                foreach (var script in go.components.OfType<MonoBehaviour>().ToList()) Host.Send(script, "OnDisable");
                foreach (var component in go.components) component.destroyed = true;
                foreach (var child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
                go.transform.parent = null;
                Host.scene.Remove(go);
            }
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        /// <summary>Layer 2, "Ignore Raycast", is left out of Physics.Raycast.</summary>
        public int layer;
        public HideFlags hideFlags;

        public GameObject(string name = "GameObject", params Type[] components) {
            this.name = name;
            AddComponent(typeof(Transform));
            foreach (var type in components) AddComponent(type);
            Host.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        void AddComponent(Type type) {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>An inactive object, such as a prefab, stays out of the frame loop and the scene's queries.</summary>
        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => Host.Live.FirstOrDefault(go => go.name == name);
    }

    public class Component : Object {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag => owner.tag;

        public T GetComponent<T>() => owner.GetComponent<T>();

        internal Component CopyTo(GameObject go) {
            // Every field is copied as it stands, private ones and array references included,
            // whereas Unity's Instantiate copies serialized fields and gives the copy its own
            // arrays.
            var copy = (Component)MemberwiseClone();
            copy.owner = go;
            return copy;
        }
    }

    public class MonoBehaviour : Component {
        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            var coroutine = new Coroutine { owner = this, routine = routine };
            coroutine.Resume();
            return coroutine;
        }
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double due;
        internal int frame;

        internal void Resume() {
            if (!routine.MoveNext()) return;
            due = Host.clock + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            frame = Host.frame + 1;
            Host.coroutines.Add(this);
        }
    }

    public sealed class Transform : Component {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position {
            get => parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition;
            set => localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value;
        }

        public Quaternion rotation {
            get => parentTransform ? parentTransform.rotation * localRotation : localRotation;
            set => localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value;
        }

        /// <summary>Keeps the world position and rotation; the child then moves with its parent.</summary>
        public Transform parent {
            get => parentTransform;
            set {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void LookAt(Transform target) => LookAt(target.position);

        /// <summary>Turns the forward axis (+z) toward the point, with y up.</summary>
        public void LookAt(Vector3 worldPosition) {
            Vector3 forward = worldPosition - position;
            if (forward.magnitude < 1e-6f) return;
            forward = forward.normalized;
            float yaw = MathF.Atan2(forward.x, forward.z) / 2, pitch = MathF.Asin(Math.Clamp(-forward.y, -1, 1)) / 2;
            rotation = new Quaternion(0, MathF.Sin(yaw), 0, MathF.Cos(yaw)) * new Quaternion(MathF.Sin(pitch), 0, 0, MathF.Cos(pitch));
        }
    }

    [Flags]
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public sealed class ExecuteInEditModeAttribute : Attribute { }
}
