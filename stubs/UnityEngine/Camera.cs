// Stand-in for the Unity engine (a host that is not rebuilt): Camera, Screen, rays and
// Physics.Raycast against the colliders of active objects.
namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main {
            get {
                foreach (Camera camera in Object.FindObjectsOfType(typeof(Camera)))
                    if (camera.enabled && camera.gameObject.tag == "MainCamera")
                        return camera;
                return null;
            }
        }

        /// <summary>The ray from the camera through a screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position) {
            float tan = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Screen {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 600;
    }

    public struct Ray {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics {
        /// <summary>
        /// The nearest enabled collider of an active object that the ray enters; each collider is
        /// tested as its box in its object's space. A ray that starts inside a collider misses it.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider))) {
                if (!collider.enabled)
                    continue;
                Transform t = collider.transform;
                Vector3 o = t.InverseTransformPoint(ray.origin);
                Vector3 d = Vector3.Unscale(Quaternion.Inverse(t.rotation) * ray.direction, t.lossyScale);
                float distance;
                if (Enter(o, d, collider.halfExtents, out distance) && (!found || distance < hitInfo.distance)) {
                    hitInfo = new RaycastHit { collider = collider, distance = distance, point = ray.origin + ray.direction * distance };
                    found = true;
                }
            }
            return found;
        }

        private static bool Enter(Vector3 o, Vector3 d, Vector3 h, out float distance) {
            float near = 0f, far = float.PositiveInfinity;
            bool inside = true;
            for (int axis = 0; axis < 3; axis++) {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float ha = axis == 0 ? h.x : axis == 1 ? h.y : h.z;
                inside &= oa > -ha && oa < ha;
                if (System.Math.Abs(da) < 1e-9f) {
                    if (oa < -ha || oa > ha) {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (-ha - oa) / da, t2 = (ha - oa) / da;
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            distance = near;
            return !inside && near <= far;
        }
    }
}
