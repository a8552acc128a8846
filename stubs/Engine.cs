// Stand-in for Unity's player loop: the host's part builds a scene with new GameObject(...), then
// runs frames of 0.02 s and says which objects touch. No physics simulation and no rendering.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, int frame)> invokes = new List<(MonoBehaviour, string, int)>();
        private static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        public static int frameCount { get; private set; }
        internal static bool running;

        // Every object in the scene, switched off ones too.
        public static IReadOnlyList<GameObject> Objects => scene;

        internal static int Frames(float seconds) => Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3));

        // Empties the scene and the clock.
        public static void Clear()
        {
            scene.Clear();
            destroying.Clear();
            coroutines.Clear();
            invokes.Clear();
            contacts.Clear();
            ignored.Clear();
            frameCount = 0;
            running = false;
        }

        // Keeps the object out of the scene, as a prefab asset: only its copies take part.
        public static void Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                scene.Remove(g);
                g.inScene = false;
            }
        }

        public static void Frame()
        {
            if (!running)
            {
                running = true;
                foreach (GameObject go in scene.ToArray())
                {
                    if (go.transform.parent is null)
                    {
                        Activate(go);
                    }
                }
            }
            Each(null);
            Each("FixedUpdate");
            foreach ((GameObject a, GameObject b) in contacts.ToArray())
            {
                Contact(a, b, "Stay");
            }
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (coroutines.Contains(c) && frameCount >= c.resumeFrame)
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var invoke in invokes.FindAll(i => i.frame <= frameCount))
            {
                invokes.Remove(invoke);
                if (invoke.owner)
                {
                    invoke.owner.Message(invoke.method);
                }
            }
            foreach (GameObject go in scene.ToArray())
            {
                Animator animator = go.GetComponent<Animator>();
                if (animator != null && animator.enabled && go.activeInHierarchy)
                {
                    animator.Tick();
                }
            }
            while (destroying.Count > 0)
            {
                GameObject go = destroying[0];
                destroying.RemoveAt(0);
                DestroyNow(go);
            }
            frameCount++;
        }

        // Start for scripts not yet started, then the message, for enabled scripts of active objects.
        private static void Each(string message)
        {
            foreach (GameObject go in scene.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.enabled && go.inScene && go.activeInHierarchy)
                    {
                        if (!mb.started)
                        {
                            mb.started = true;
                            mb.Message("Start");
                        }
                        if (message != null)
                        {
                            mb.Message(message);
                        }
                    }
                }
            }
        }

        // The two objects start touching: Enter now, Stay each frame until Part.
        public static void Touch(GameObject a, GameObject b)
        {
            contacts.Add((a, b));
            Contact(a, b, "Enter");
        }

        public static void Part(GameObject a, GameObject b)
        {
            contacts.Remove((a, b));
            contacts.Remove((b, a));
            Contact(a, b, "Exit");
        }

        // A contact begins or stays only between switched-on colliders of active objects whose pair
        // is not ignored; an object switched off ends its contacts (ending true).
        private static void Contact(GameObject a, GameObject b, string phase, bool ending = false)
        {
            Collider2D colliderA = a.GetComponent<Collider2D>();
            Collider2D colliderB = b.GetComponent<Collider2D>();
            if (!ending && (!a.activeInHierarchy || !b.activeInHierarchy || phase != "Exit"
                && (!colliderA.enabled || !colliderB.enabled || Physics2D.GetIgnoreCollision(colliderA, colliderB))))
            {
                return;
            }
            if (colliderA.isTrigger || colliderB.isTrigger)
            {
                Send(a, "OnTrigger" + phase + "2D", colliderB);
                Send(b, "OnTrigger" + phase + "2D", colliderA);
            }
            else
            {
                Send(a, "OnCollision" + phase + "2D", new Collision2D(colliderB));
                Send(b, "OnCollision" + phase + "2D", new Collision2D(colliderA));
            }
        }

        private static void Send(GameObject go, string message, object value)
        {
            foreach (Component c in go.components.ToArray())
            {
                (c as MonoBehaviour)?.Message(message, value);
            }
        }

        private static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> tree = new List<GameObject> { go };
            for (int i = 0; i < tree.Count; i++)
            {
                tree[i].transform.children.ForEach(t => tree.Add(t.gameObject));
            }
            return tree;
        }

        // Awake (once) and OnEnable for the object's scripts and its active children's.
        internal static void Activate(GameObject go)
        {
            if (!running || !go.inScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                (c as Behaviour)?.Activate();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            List<GameObject> tree = Tree(go);
            coroutines.RemoveAll(c => tree.Contains(c.owner.gameObject));
            foreach ((GameObject a, GameObject b) in contacts.FindAll(p => tree.Contains(p.a) || tree.Contains(p.b)))
            {
                contacts.Remove((a, b));
                Contact(a, b, "Exit", true);
            }
        }

        private static void DestroyNow(GameObject go)
        {
            List<GameObject> tree = Tree(go);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    // Only OnDestroy is sent. Unity first calls OnDisable on each enabled script
                    // of an active object, and then OnDestroy.
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        mb.Message("OnDestroy");
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                scene.Remove(g);
                g.inScene = false;
            }
            go.transform.parent = null;
            coroutines.RemoveAll(c => tree.Contains(c.owner.gameObject));
            invokes.RemoveAll(i => tree.Contains(i.owner.gameObject));
            contacts.RemoveAll(p => tree.Contains(p.a) || tree.Contains(p.b));
        }

        // Copies the object with its children into the scene; references inside the copy point at
        // the copy.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject root = Copy(original, null, copies);
            root.name = original.name + "(Clone)";
            foreach (Object copy in copies.Values)
            {
                for (Type type = copy.GetType(); copy is Component && type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only fields that hold an Object directly are pointed at the copy. Unity
                        // also remaps references held inside serialized lists and arrays.
                        if (field.GetValue(copy) is Object target && copies.TryGetValue(target, out Object mapped))
                        {
                            field.SetValue(copy, mapped);
                        }
                    }
                }
            }
            Activate(root);
            return root;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = GameObject.Blank();
            copy.name = original.name;
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.activeSelf = original.activeSelf;
            copies[original] = copy;
            foreach (Component c in original.components)
            {
                // MemberwiseClone copies every field, private ones too, and leaves lists, arrays
                // and other references shared between the original and the copy. Unity copies only
                // serialized fields and gives the copy its own lists and arrays.
                Component component = (Component)c.CopyObject();
                component.gameObject = copy;
                if (component is MonoBehaviour mb)
                {
                    mb.awoken = mb.started = false;
                }
                copy.components.Add(component);
                copies[c] = component;
            }
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            scene.Add(copy);
            copy.inScene = true;
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }
}
