// Stand-in for the Unity engine (a host that is not rebuilt): Transform, the hierarchy and the
// local and world placement of an object.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform() {
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent {
            get { return parentTransform; }
            // Unlike Unity, which also changes localScale to keep the world scale, localScale
            // stays as it is, so the lossy scale follows the new parent's.
            set {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 localEulerAngles {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
        }

        public Vector3 lossyScale {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 forward {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 point) {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point) {
            return Vector3.Unscale(Quaternion.Inverse(rotation) * (point - position), lossyScale);
        }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public int childCount {
            get { return children.Count; }
        }

        public Transform GetChild(int index) {
            // An index out of range throws ArgumentOutOfRangeException here, whereas Unity throws
            // UnityException.
            return children[index];
        }

        internal Transform[] Children() {
            return children.ToArray();
        }

        public IEnumerator GetEnumerator() {
            return Children().GetEnumerator();
        }
    }
}
