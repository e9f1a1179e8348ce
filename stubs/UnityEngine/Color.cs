// Stand-in for the Unity engine (a host that is not rebuilt): Color (floats, alpha 1 unless
// given; multiplying scales all four channels) and Mathf.
using System;
using System.Globalization;

namespace UnityEngine {
    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f) {
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public static Color operator *(Color c, float d) {
            return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
        }

        /// <summary>
        /// Exact float equality, as in Unity's Equals; Unity's Color also defines an approximate
        /// ==, which this stub lacks.
        /// </summary>
        public override bool Equals(object other) {
            return other is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
        }

        public override int GetHashCode() {
            return HashCode.Combine(r, g, b, a);
        }

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) {
            return value < min ? min : value > max ? max : value;
        }
    }
}
