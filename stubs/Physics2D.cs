// Stand-in for Unity's 2D physics: bodies keep the velocity the scripts give them (nothing moves by
// itself), queries test the boxes of BoxCollider2Ds, and contacts are said by the host (Engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;

        // Mass 1: an impulse changes velocity at once, a force over one step.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public override string ToString() => value.ToString();
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // The first box on the mask's layers that the test says yes to.
        private static BoxCollider2D First(int layerMask, Func<Vector2, Vector2, bool> test)
        {
            foreach (GameObject go in Engine.scene)
            {
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                {
                    foreach (Component c in go.components)
                    {
                        // Size ignores the object's scale and only boxes count, so a
                        // PolygonCollider2D is never hit; Unity scales colliders and tests every
                        // shape.
                        if (c is BoxCollider2D box && box.enabled && test((Vector2)go.transform.position + box.offset, box.size / 2))
                        {
                            return box;
                        }
                    }
                }
            }
            return null;
        }

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            // The angle is ignored; Unity rotates the box by it.
            return First(layerMask, (center, half) => Math.Abs(center.x - point.x) < half.x + size.x / 2 && Math.Abs(center.y - point.y) < half.y + size.y / 2);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return First(layerMask, (center, half) =>
            {
                float dx = Math.Max(Math.Abs(point.x - center.x) - half.x, 0);
                float dy = Math.Max(Math.Abs(point.y - center.y) - half.y, 0);
                return dx * dx + dy * dy < radius * radius;
            });
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            // Unity returns the hit nearest the start; this gives the first box in scene order.
            return new RaycastHit2D { collider = First(layerMask, (center, half) => Crosses(start.x, end.x, center.x, half.x, start.y, end.y, center.y, half.y)) };
        }

        // Whether the segment meets the box: the parts of it inside each slab must overlap.
        private static bool Crosses(float x0, float x1, float cx, float hx, float y0, float y1, float cy, float hy)
        {
            float enter = 0, leave = 1;
            foreach ((float from, float to, float c, float h) in new[] { (x0, x1, cx, hx), (y0, y1, cy, hy) })
            {
                float d = to - from;
                if (d == 0)
                {
                    if (Math.Abs(from - c) > h)
                    {
                        return false;
                    }
                    continue;
                }
                float t0 = (c - h - from) / d, t1 = (c + h - from) / d;
                enter = Math.Max(enter, Math.Min(t0, t1));
                leave = Math.Min(leave, Math.Max(t0, t1));
            }
            return enter <= leave;
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (ignore)
            {
                Engine.ignored.Add((collider1, collider2));
            }
            else
            {
                Engine.ignored.Remove((collider1, collider2));
            }
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            return Engine.ignored.Contains((collider1, collider2)) || Engine.ignored.Contains((collider2, collider1));
        }
    }
}
