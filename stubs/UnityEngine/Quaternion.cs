// Stand-in for the Unity engine (a host that is not rebuilt): Quaternion, with Unity's Euler order
// (z, then x, then y) and angles read back in 0..360.
using System;
using System.Globalization;

namespace UnityEngine {
    public struct Quaternion {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        private static Quaternion AngleAxis(double degrees, Vector3 axis) {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Euler(float x, float y, float z) {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler) {
            return Euler(euler.x, euler.y, euler.z);
        }

        public Vector3 eulerAngles {
            get {
                double r12 = 2.0 * (y * z - w * x);
                double ex, ey, ez;
                if (Math.Abs(r12) < 0.99999) {
                    ex = Math.Asin(-r12);
                    ey = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
                    ez = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
                } else {
                    ex = r12 < 0 ? Math.PI / 2 : -Math.PI / 2;
                    ey = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
                    ez = 0.0;
                }
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
        }

        private static float Wrap(double radians) {
            double d = radians * 180.0 / Math.PI % 360.0;
            if (d < 0)
                d += 360.0;
            return d >= 359.9999 ? 0f : (float)(d + 0.0);
        }

        /// <summary>The rotation whose forward is the vector and whose up is as near world up as it can be.</summary>
        public static Quaternion LookRotation(Vector3 forward) {
            Vector3 f = forward.normalized;
            if (f.magnitude == 0f) {
                Debug.Log("Look rotation viewing vector is zero");
                return identity;
            }
            Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
            if (r.magnitude == 0f)
                r = Vector3.right;
            Vector3 u = Vector3.Cross(f, r);
            // Rotation matrix with columns r, u, f, turned into a quaternion.
            double trace = r.x + u.y + f.z;
            if (trace > 0) {
                double s = Math.Sqrt(trace + 1.0) * 2;
                return new Quaternion((float)((u.z - f.y) / s), (float)((f.x - r.z) / s), (float)((r.y - u.x) / s), (float)(0.25 * s));
            } else if (r.x > u.y && r.x > f.z) {
                double s = Math.Sqrt(1.0 + r.x - u.y - f.z) * 2;
                return new Quaternion((float)(0.25 * s), (float)((u.x + r.y) / s), (float)((f.x + r.z) / s), (float)((u.z - f.y) / s));
            } else if (u.y > f.z) {
                double s = Math.Sqrt(1.0 + u.y - r.x - f.z) * 2;
                return new Quaternion((float)((u.x + r.y) / s), (float)(0.25 * s), (float)((f.y + u.z) / s), (float)((f.x - r.z) / s));
            } else {
                double s = Math.Sqrt(1.0 + f.z - r.x - u.y) * 2;
                return new Quaternion((float)((f.x + r.z) / s), (float)((f.y + u.z) / s), (float)(0.25 * s), (float)((r.y - u.x) / s));
            }
        }

        public static Quaternion Inverse(Quaternion q) {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
            return new Vector3(p.x, p.y, p.z);
        }

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }
    }
}
