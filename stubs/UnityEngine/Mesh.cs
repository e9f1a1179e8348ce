// Stand-in for the Unity engine (a host that is not rebuilt): Mesh and the components that show
// and shape an object (MeshFilter, renderers, Rigidbody, colliders). Nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine {
    public class Mesh : Object {
        private Vector3[] meshVertices = new Vector3[0];
        private Vector3[] meshNormals = new Vector3[0];
        private Vector2[] meshUV = new Vector2[0];
        private int[] meshTriangles = new int[0];

        public Vector3[] vertices {
            get { return (Vector3[])meshVertices.Clone(); }
            set { meshVertices = (Vector3[])value.Clone(); }
        }

        public Vector3[] normals {
            get { return (Vector3[])meshNormals.Clone(); }
            set { meshNormals = (Vector3[])value.Clone(); }
        }

        public Vector2[] uv {
            get { return (Vector2[])meshUV.Clone(); }
            set { meshUV = (Vector2[])value.Clone(); }
        }

        /// <summary>Indices must stay within the vertices, or the triangles are refused.</summary>
        public int[] triangles {
            get { return (int[])meshTriangles.Clone(); }
            set {
                foreach (int index in value) {
                    if (index < 0 || index >= meshVertices.Length) {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                        return;
                    }
                }
                meshTriangles = (int[])value.Clone();
            }
        }

        public int vertexCount {
            get { return meshVertices.Length; }
        }
    }

    public class MeshFilter : Component {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
    }

    public class MeshRenderer : Renderer {
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite { get; set; }
    }

    public class Rigidbody : Component {
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public bool freezeRotation { get; set; }
    }

    /// <summary>A collider is hit as the box of these half extents in its object's space.</summary>
    public class Collider : Component {
        public bool enabled { get; set; } = true;
        internal Vector3 halfExtents = new Vector3(0.5f, 0.5f, 0.5f);
    }

    public class BoxCollider : Collider {
    }

    public class SphereCollider : Collider {
    }

    public class CapsuleCollider : Collider {
        public CapsuleCollider() {
            halfExtents = new Vector3(0.5f, 1f, 0.5f);
        }
    }

    public class MeshCollider : Collider {
    }
}
