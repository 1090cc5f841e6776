// Stand-in for the Unity engine: 2D contacts between circle colliders, and renderers seen by the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A circle round its object's position, whose radius grows with the object's scale.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;

        internal bool Overlaps(Collider2D other)
        {
            var (a, b) = (transform.position, other.transform.position);
            var reach = radius * Math.Abs(transform.lossyScale) + other.radius * Math.Abs(other.transform.lossyScale);
            return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) <= reach * reach;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject other) => gameObject = other;
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignored.Add(Pair(layer1, layer2));
            else ignored.Remove(Pair(layer1, layer2));
        }

        static (int, int) Pair(int layer1, int layer2) => (Math.Min(layer1, layer2), Math.Max(layer1, layer2));

        /// <summary>Two colliders that begin to overlap are each told of the other.</summary>
        internal static void Step()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && !Engine.doomed.Contains(c.gameObject)).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.gameObject == b.gameObject || ignored.Contains(Pair(a.gameObject.layer, b.gameObject.layer)) || !a.Overlaps(b) || !now.Add((a, b)) || touching.Contains((a, b)))
                        continue;
                    // Neither message needs a Rigidbody2D here, and only the start of a contact is
                    // reported. Unity needs a rigidbody on one of the two and also sends stay and
                    // exit messages.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a, "OnTriggerEnter2D", b);
                        Tell(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Tell(a, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                        Tell(b, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            touching = now;
        }

        static void Tell(Collider2D collider, string message, object other)
        {
            foreach (var b in collider.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(message, other);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public bool isVisible => enabled && gameObject.activeInHierarchy && Engine.view.Contains(transform.position);
    }

    public class SpriteRenderer : Renderer { }
}
