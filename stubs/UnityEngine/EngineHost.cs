// Stand-in for the Unity engine (a host that is not rebuilt): the host side, which is not Unity
// API. RunFrame runs one frame (Start once, then Update, on enabled scripts of active objects, then
// the coroutines); Reset empties the scene.
using System.Collections.Generic;

namespace UnityEngine {
    public static class EngineHost {
        public static void RunFrame(float mouseX = 0f, float mouseY = 0f, Vector3? click = null) {
            Time.frameCount++;
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
            Input.mouseDown = click.HasValue;
            // mousePosition moves only on a click frame here; in Unity it follows the pointer
            // every frame.
            if (click.HasValue)
                Input.mousePosition = click.Value;
            foreach (MonoBehaviour script in Scripts()) {
                if (!script.started && Runs(script)) {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (MonoBehaviour script in Scripts())
                if (Runs(script))
                    script.Call("Update");
            foreach (Coroutine coroutine in MonoBehaviour.coroutines.ToArray()) {
                if (coroutine.lastFrame == Time.frameCount)
                    continue;
                coroutine.lastFrame = Time.frameCount;
                if (coroutine.owner == null || !MonoBehaviour.Step(coroutine))
                    MonoBehaviour.coroutines.Remove(coroutine);
            }
            Input.mouseX = Input.mouseY = 0f;
            Input.mouseDown = false;
        }

        private static List<MonoBehaviour> Scripts() {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.all.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour)
                        scripts.Add((MonoBehaviour)c);
            return scripts;
        }

        private static bool Runs(MonoBehaviour script) {
            return script != null && script.enabled && script.gameObject.activeInHierarchy;
        }

        public static void Reset() {
            foreach (GameObject go in GameObject.all.ToArray())
                Object.Destroy(go);
            MonoBehaviour.coroutines.Clear();
            Resources.loaded.Clear();
            RenderSettings.ambientLight = RenderSettings.defaultAmbientLight;
            RenderSettings.skybox = null;
            Input.mousePosition = Vector3.zero;
            Time.frameCount = 0;
        }
    }
}
