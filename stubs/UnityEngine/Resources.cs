// Stand-in for the Unity engine (a host that is not rebuilt): Resources.Load reads the assets in the
// Resources/ folder beside the program: a material is a text file "<path>.mat" (a line
// "shader: <name>", then "<property>: <float>" lines), a sprite is "<path>.png". An asset is
// loaded once and the same object is handed out after that.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
    public static class Resources {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance) {
            string key = systemTypeInstance.Name + ":" + path;
            Object asset;
            if (!loaded.TryGetValue(key, out asset) || asset == null) {
                asset = LoadFile(Path.Combine(AppContext.BaseDirectory, "Resources", path), systemTypeInstance);
                if (asset != null)
                    asset.name = Path.GetFileName(path);
                loaded[key] = asset;
            }
            return asset;
        }

        private static Object LoadFile(string file, Type type) {
            if (type == typeof(Material) && File.Exists(file + ".mat")) {
                string[] lines = File.ReadAllLines(file + ".mat");
                Material material = new Material(Shader.Find(Value(lines[0])));
                for (int i = 1; i < lines.Length; i++)
                    if (lines[i].Contains(":"))
                        material.SetFloat(lines[i].Substring(0, lines[i].IndexOf(':')).Trim(), float.Parse(Value(lines[i]), CultureInfo.InvariantCulture));
                return material;
            }
            if (type == typeof(Sprite) && File.Exists(file + ".png")) {
                Texture2D texture = new Texture2D(2, 2);
                return texture.LoadImage(File.ReadAllBytes(file + ".png")) ? new Sprite { texture = texture } : null;
            }
            return null;
        }

        private static string Value(string line) {
            return line.Substring(line.IndexOf(':') + 1).Trim();
        }
    }

    public static class RenderSettings {
        internal static readonly Color defaultAmbientLight = new Color(0.212f, 0.227f, 0.259f);
        public static Color ambientLight = defaultAmbientLight;
        public static Material skybox;
    }
}
