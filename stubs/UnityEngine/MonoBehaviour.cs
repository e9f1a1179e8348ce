// Stand-in for the Unity engine (a host that is not rebuilt): MonoBehaviour, its messages (Awake,
// Start, Update, OnDestroy) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int lastFrame;
    }

    public class MonoBehaviour : Behaviour {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal bool started;

        public static void print(object message) {
            Debug.Log(message);
        }

        /// <summary>Runs the routine to its first yield; it goes on once a frame after that.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine, lastFrame = Time.frameCount };
            if (Step(coroutine))
                coroutines.Add(coroutine);
            return coroutine;
        }

        internal static bool Step(Coroutine coroutine) {
            try {
                return coroutine.routine.MoveNext();
            } catch (Exception e) {
                Debug.LogError(e);
                return false;
            }
        }

        /// <summary>Calls a message method of the script, public or private, if it has one.</summary>
        internal void Call(string methodName) {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
                MethodInfo method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null) {
                    Invoke(this, method, new object[0]);
                    return;
                }
            }
        }

        /// <summary>An exception in a script is logged, and the frame goes on, as in Unity.</summary>
        internal static void Invoke(MonoBehaviour target, MethodInfo method, object[] args) {
            try {
                method.Invoke(target, args);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }

        internal override void OnDestroyed() {
            base.OnDestroyed();
            Call("OnDestroy");
        }
    }
}
