// Stand-in for the engine, not the engine: axis-aligned boxes, the camera's ray and a raycast.
using System;
using System.Linq;

namespace UnityEngine {
    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit {
        public Vector3 point;
    }

    public class Collider : Component { }

    /// <summary>An axis-aligned box of this size around its object's position; one of zero size meets nothing.</summary>
    public class BoxCollider : Collider {
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;
    }

    public static class Physics {
        /// <summary>Finds the nearest box that the ray enters, and the point where it enters; boxes
        /// on layer 2, "Ignore Raycast", are left out.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (var box in Host.Boxes().Where(box => box.gameObject.layer != 2)) {
                float enter = 0, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++) {
                    float origin = ray.origin[axis], direction = ray.direction[axis];
                    if (direction == 0) {
                        if (origin < box.min[axis] || origin > box.max[axis]) exit = -1;
                        continue;
                    }
                    float a = (box.min[axis] - origin) / direction, b = (box.max[axis] - origin) / direction;
                    enter = MathF.Max(enter, MathF.Min(a, b));
                    exit = MathF.Min(exit, MathF.Max(a, b));
                }
                if (enter <= exit && enter < nearest) {
                    nearest = enter;
                    hitInfo.point = ray.origin + ray.direction * enter;
                }
            }
            return nearest < float.PositiveInfinity;
        }
    }

    public class Camera : Component {
        public float fieldOfView = 60;

        /// <summary>The first live camera tagged "MainCamera".</summary>
        public static Camera main => Host.Live.Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        /// <summary>The ray from the camera through a pixel (origin bottom left), by the vertical
        /// field of view and the screen's aspect.</summary>
        public Ray ScreenPointToRay(Vector3 pos) {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
            var local = new Vector3((2 * pos.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * pos.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
