// Stand-in for the Unity engine (a host that is not rebuilt): GameObject, the scene's objects and
// their components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object {
        /// <summary>Every live GameObject, in creation order.</summary>
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") {
        }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            all.Add(this);
            transform = (Transform)AddComponent(typeof(Transform));
            foreach (Type type in components)
                AddComponent(type);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject {
            get { return this; }
        }

        public bool activeSelf {
            get { return active; }
        }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // scripts.
            active = value;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the types that [RequireComponent] names first, then calls Awake.</summary>
        public Component AddComponent(Type type) {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            // Awake runs at once even on an inactive object, and no OnEnable follows; Unity defers
            // Awake until the object is active and then calls OnEnable.
            if (component is MonoBehaviour)
                ((MonoBehaviour)component).Call("Awake");
            return component;
        }

        public T GetComponent<T>() {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type) {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        /// <summary>Calls the named method, public or private, on every MonoBehaviour here.</summary>
        public void SendMessage(string methodName, object value = null) {
            bool received = false;
            foreach (Component c in components.ToArray()) {
                if (!(c is MonoBehaviour) || c.destroyed)
                    continue;
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
                    MethodInfo method = FindReceiver(t, methodName, value);
                    if (method == null)
                        continue;
                    object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { value };
                    MonoBehaviour.Invoke((MonoBehaviour)c, method, args);
                    received = true;
                    break;
                }
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        private static MethodInfo FindReceiver(Type type, string methodName, object value) {
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                if (m.Name != methodName)
                    continue;
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 0 || (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))))
                    return m;
            }
            return null;
        }

        /// <summary>A primitive with its mesh, renderer and collider.</summary>
        public static GameObject CreatePrimitive(PrimitiveType type) {
            GameObject go = new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer));
            go.GetComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
            go.GetComponent<MeshRenderer>().material = new Material(Shader.Find("Standard")) { name = "Default-Material" };
            // A Cylinder and a Plane get a BoxCollider here, whereas Unity gives a Cylinder a
            // CapsuleCollider and a Plane a MeshCollider.
            if (type == PrimitiveType.Sphere)
                go.AddComponent<SphereCollider>();
            else if (type == PrimitiveType.Capsule)
                go.AddComponent<CapsuleCollider>();
            else if (type == PrimitiveType.Quad)
                go.AddComponent<MeshCollider>().halfExtents = new Vector3(0.5f, 0.5f, 0f);
            else
                go.AddComponent<BoxCollider>();
            return go;
        }

        /// <summary>
        /// The first active object with the name; "A/B" finds an active B whose parent is named A,
        /// and a leading "/" asks for A to be a root. A null or empty name finds nothing.
        /// </summary>
        public static GameObject Find(string name) {
            if (string.IsNullOrEmpty(name))
                return null;
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject go in all) {
                if (!go.activeInHierarchy)
                    continue;
                Transform t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i]) {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!name.StartsWith("/") || t == null))
                    return go;
            }
            return null;
        }

        internal override void OnDestroyed() {
            base.OnDestroyed();
            foreach (Transform child in transform.Children())
                child.gameObject.OnDestroyed();
            transform.parent = null;
            foreach (Component c in components.ToArray())
                c.OnDestroyed();
            all.Remove(this);
        }
    }
}
