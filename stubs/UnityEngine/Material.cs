// Stand-in for the Unity engine (a host that is not rebuilt): Material and Shader. Shader.Find
// knows the built-in shaders that the scripts and their assets name, with their properties; a
// material has the properties of its shader.
using System.Collections.Generic;

namespace UnityEngine {
    public class Shader : Object {
        private static readonly Dictionary<string, string[]> builtIn = new Dictionary<string, string[]> {
            { "Standard", new[] { "_Color", "_MainTex", "_Metallic", "_Glossiness" } },
            { "Legacy Shaders/Specular", new[] { "_Color", "_SpecColor", "_Shininess", "_MainTex" } },
            { "Legacy Shaders/Transparent/Specular", new[] { "_Color", "_SpecColor", "_Shininess", "_MainTex" } },
            { "Reflective/Diffuse", new[] { "_Color", "_ReflectColor", "_MainTex", "_Cube" } },
            { "Mobile/Skybox", new[] { "_FrontTex", "_BackTex", "_LeftTex", "_RightTex", "_UpTex", "_DownTex" } },
            { "Skybox/Cubemap", new[] { "_Tint", "_Exposure", "_Rotation", "_Tex" } },
            { "Sprites/Default", new[] { "_MainTex", "_Color" } },
        };
        internal string[] properties;

        public static Shader Find(string name) {
            string[] properties;
            if (!builtIn.TryGetValue(name, out properties))
                return null;
            // Each call returns a new Shader here; Unity returns the same loaded shader object.
            return new Shader { name = name, properties = properties };
        }
    }

    public class Material : Object {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) {
            this.shader = shader;
        }

        public Shader shader { get; private set; }

        public bool HasProperty(string name) {
            return System.Array.IndexOf(shader.properties, name) >= 0;
        }

        public void SetColor(string name, Color value) { colors[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }

        /// <summary>
        /// Unset properties give white here, and 0 from GetFloat; a Unity material starts from its
        /// shader's declared defaults instead.
        /// </summary>
        public Color GetColor(string name) {
            Color value;
            return colors.TryGetValue(name, out value) ? value : Color.white;
        }

        public float GetFloat(string name) {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0f;
        }

        public Texture GetTexture(string name) {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }

        public Texture mainTexture {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        internal override Object Clone() {
            Material clone = (Material)base.Clone();
            clone.colors = new Dictionary<string, Color>(colors);
            clone.floats = new Dictionary<string, float>(floats);
            clone.textures = new Dictionary<string, Texture>(textures);
            return clone;
        }
    }
}
