// Stand-in for Unity: 2D physics with axis-aligned boxes, written for this project from what its
// scripts call (bodies, gravity, solid and trigger boxes, contact messages, raycasts). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }

        /// <summary>
        /// Boxes stay axis-aligned because the transform's rotation and scale are ignored, while
        /// Unity's BoxCollider2D turns and scales with its transform.
        /// </summary>
        internal Vector2 Min => (Vector2)transform.position + offset - Size / 2;
        internal Vector2 Max => (Vector2)transform.position + offset + Size / 2;

        internal bool Overlaps(Collider2D other, float margin) =>
            Min.x < other.Max.x + margin && other.Min.x < Max.x + margin &&
            Min.y < other.Max.y + margin && other.Min.y < Max.y + margin;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public bool simulated = true;
        public float gravityScale = 1;
        public float mass = 1;
        internal Vector2 force;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        const float Skin = 0.0001f;

        internal static void Reset() => touching.Clear();

        /// <summary>Colliders that take part: active, enabled, and not on a body that is switched off.</summary>
        static List<Collider2D> Colliders() =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.attachedRigidbody?.simulated != false).ToList();

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            var solids = colliders.Where(c => !c.isTrigger).ToList();
            foreach (var body in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>())
                         .Where(b => b != null && b.simulated).ToList())
            {
                body.velocity += (gravity * body.gravityScale + body.force / body.mass) * dt;
                body.force = Vector2.zero;
                body.velocity *= 1f / (1f + body.drag * dt);
                var own = solids.Where(c => c.attachedRigidbody == body).ToList();
                var others = solids.Where(c => c.attachedRigidbody != body).ToList();
                MoveAxis(body, own, others, body.velocity.x * dt, true);
                MoveAxis(body, own, others, body.velocity.y * dt, false);
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            var enters = new List<(Collider2D, Collider2D, bool)>();
            // Layers are not checked when pairing colliders, so Unity's layer collision matrix has
            // no effect in this stub.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!a.Overlaps(b, trigger ? 0 : 0.01f)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) enters.Add((a, b, trigger));
                }
            touching = now;
            foreach (var (a, b, trigger) in enters)
            {
                Notify(a, b, trigger);
                Notify(b, a, trigger);
            }
        }

        static void MoveAxis(Rigidbody2D body, List<Collider2D> own, List<Collider2D> others, float delta, bool horizontal)
        {
            if (delta == 0) return;
            body.transform.position += horizontal ? new Vector3(delta, 0) : new Vector3(0, delta);
            float push = 0;
            foreach (var a in own)
                foreach (var b in others.Where(b => a.Overlaps(b, -Skin)))
                {
                    float overlap = horizontal
                        ? (delta > 0 ? a.Max.x - b.Min.x : a.Min.x - b.Max.x)
                        : (delta > 0 ? a.Max.y - b.Min.y : a.Min.y - b.Max.y);
                    if (Math.Abs(overlap) > Math.Abs(push)) push = overlap;
                }
            if (push == 0) return;
            body.transform.position -= horizontal ? new Vector3(push, 0) : new Vector3(0, push);
            if (horizontal) body.velocity.x = 0; else body.velocity.y = 0;
        }

        static void Notify(Collider2D self, Collider2D other, bool trigger)
        {
            object arg = trigger ? other : new Collision2D { collider = other };
            // Only enter messages are sent; Unity also sends Stay and Exit messages for triggers
            // and collisions, and this stub never does.
            string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
            Engine.SendTo(self.gameObject, message, arg);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) Engine.SendTo(body.gameObject, message, arg);
        }

        /// <summary>The nearest collider, triggers too, that the ray meets within the distance on the mask's layers.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~(1 << 2))
        {
            var hit = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0, far = distance;
                if (!Slab(origin.x, direction.x, c.Min.x, c.Max.x, ref near, ref far)) continue;
                if (!Slab(origin.y, direction.y, c.Min.y, c.Max.y, ref near, ref far)) continue;
                if (near < hit.distance) hit = new RaycastHit2D { collider = c, distance = near };
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
