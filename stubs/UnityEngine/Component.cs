// Stand-in for the Unity engine (a host that is not rebuilt): Component, Behaviour and the
// attributes that scripts put on their classes.
using System;

namespace UnityEngine {
    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type) {
            return gameObject.GetComponent(type);
        }

        public void SendMessage(string methodName, object value = null) {
            gameObject.SendMessage(methodName, value);
        }

        internal override void OnDestroyed() {
            base.OnDestroyed();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        public Type m_Type0;

        /// <summary>
        /// Only the one-type form exists here; Unity's RequireComponent also takes two or three
        /// types, stored in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute {
        public readonly string componentMenu;

        public AddComponentMenu(string menuName) {
            componentMenu = menuName;
        }
    }
}
