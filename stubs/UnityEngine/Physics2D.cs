// Stands in for the Unity engine: plain 2D physics. Bodies fall under gravity and world-axis boxes
// that overlap send trigger and collision messages; no bounce, no blocking.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        // Mass 1, over one physics step of 0.02 s.
        public void AddForceAtPosition(Vector2 force, Vector2 position) => velocity = velocity + force * 0.02f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 Size => Vector2.zero;
        internal Vector2 Center => transform.position;
        // The Rigidbody2D on this object or the nearest parent.
        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                var body = t.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class EdgeCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        internal Collision2D(Collider2D other) => collider = other;
    }
}
