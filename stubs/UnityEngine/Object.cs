// Stand-in for the Unity engine (a host that is not rebuilt): UnityEngine.Object, the base of
// every engine object, with Unity's rule that a destroyed object equals null.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        private static int nextInstanceId;
        private int instanceId = ++nextInstanceId;
        private string objectName = "";
        internal bool destroyed;

        public virtual string name {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID() {
            return instanceId;
        }

        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static implicit operator bool(Object o) {
            return o != null;
        }

        public override bool Equals(object other) {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode() {
            return instanceId;
        }

        public override string ToString() {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>Destroys at once; a null or already destroyed object is ignored.</summary>
        public static void Destroy(Object obj) {
            if (obj != null)
                obj.OnDestroyed();
        }

        public static void DestroyImmediate(Object obj) {
            Destroy(obj);
        }

        internal virtual void OnDestroyed() {
            destroyed = true;
        }

        /// <summary>A copy of the original named "name(Clone)".</summary>
        public static Object Instantiate(Object original) {
            Object clone = original.Clone();
            clone.instanceId = ++nextInstanceId;
            clone.name = original.name + "(Clone)";
            return clone;
        }

        internal virtual Object Clone() {
            return (Object)MemberwiseClone();
        }

        /// <summary>The first active component of the type, or null.</summary>
        public static Object FindObjectOfType(Type type) {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>GameObjects or components of active GameObjects of the type.</summary>
        public static Object[] FindObjectsOfType(Type type) {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.all.ToArray()) {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
            }
            return found.ToArray();
        }
    }
}
