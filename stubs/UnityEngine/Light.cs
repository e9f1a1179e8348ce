// Stand-in for the Unity engine (a host that is not rebuilt): Light and ReflectionProbe. They keep
// their settings; nothing is lit or rendered.
using UnityEngine.Rendering;

namespace UnityEngine {
    public enum LightType { Spot, Directional, Point, Area }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public LightShadows shadows { get; set; }
        public float spotAngle { get; set; } = 30f;
    }

    public class ReflectionProbe : Behaviour {
        private static int lastRenderId;
        public ReflectionProbeMode mode { get; set; }
        public int resolution { get; set; } = 128;
        public ReflectionProbeRefreshMode refreshMode { get; set; }
        public bool boxProjection { get; set; }
        public bool hdr { get; set; } = true;
        public int cullingMask { get; set; } = -1;

        /// <summary>Asks for a render of the probe and returns the render's id.</summary>
        public int RenderProbe() {
            return ++lastRenderId;
        }
    }
}

namespace UnityEngine.Rendering {
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }

    public enum ReflectionProbeMode { Baked, Realtime, Custom }

    public enum ReflectionProbeRefreshMode { OnAwake, EveryFrame, ViaScripting }
}

namespace UnityEngine.EventSystems {
    /// <summary>Receives pointer events for its object; the scripts add it and register no entry.</summary>
    public class EventTrigger : MonoBehaviour {
    }
}
