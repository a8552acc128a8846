// Stand-in for Unity's core object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour) and its small helpers (Time, Random, Debug, Gizmos, attributes). Only the members
// that the game's scripts call, and the few the host needs; Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        // The object goes at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued here. A component passed in is left as it is in this
            // stub, unlike Unity, which removes that component from its object.
            if (obj is GameObject go && !go.pendingDestroy)
            {
                go.pendingDestroy = true;
                Engine.destroying.Add(go);
            }
        }

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        internal Object CopyObject() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool pendingDestroy, inScene;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
            inScene = true;
        }

        private GameObject() { }

        internal static GameObject Blank() => new GameObject();

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (value)
            {
                Engine.Activate(this);
            }
            else
            {
                // Switching off sends no OnDisable to the object's scripts in this stub, since
                // Engine.Deactivate only stops coroutines and ends contacts. Unity calls OnDisable
                // on each enabled script.
                Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Before the first Engine.Frame, no Awake or OnEnable is sent here: those wait for the
            // frame that starts the scene. Unity calls Awake at once when a script is added to an
            // active object.
            if (Engine.running && inScene && activeInHierarchy)
            {
                (component as Behaviour)?.Activate();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        // Calls the method of that name on every script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.Message(methodName, value))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.Log($"SendMessage {methodName} has no receiver!");
            }
        }

        public static GameObject Find(string name) => Engine.scene.Find(go => go.name == name && go.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(go => go.tag == tag && go.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Every ancestor is searched whether it is active or not, unlike Unity, whose default
        /// search passes over inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    // Position and rotation are kept relative to the parent, whose moves the child follows.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // The child keeps its local values, so its world position and rotation jump to
                // follow the new parent. Unity's parent setter keeps the world position and
                // adjusts the local values instead.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Scale plays no part in position in this stub. Unity multiplies localPosition by the
            // parent's scale before rotating it, while localScale is ignored here.
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : parent.rotation.Inverse() * value;
        }

        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }

        public Vector3 right => rotation * Vector3.right;

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only changes the flag here. Unity also calls OnEnable or OnDisable on
        /// the script when the value changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;

        // Called when the object enters the running scene or is switched on.
        internal virtual void Activate() { }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        internal override void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Message("Awake");
            }
            if (enabled)
            {
                Message("OnEnable");
            }
        }

        // Calls this script's method of that name, whatever its access, as the engine does.
        internal bool Message(string methodName, object value = null)
        {
            if (!methods.TryGetValue((GetType(), methodName), out MethodInfo method))
            {
                for (Type type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                methods[(GetType(), methodName)] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                ParameterInfo[] parameters = method.GetParameters();
                // A value the host gives as text is read as the parameter's type.
                if (value is string text && parameters.Length == 1 && parameters[0].ParameterType != typeof(string))
                {
                    value = Convert.ChangeType(text, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                }
                method.Invoke(this, parameters.Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.routine == routine);
        }

        // Unity stops by name only the coroutines started by name, which these scripts never do.
        public void StopCoroutine(string methodName) { }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.frameCount + Engine.Frames(time)));
        }
    }

    public class ScriptableObject : Object { }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int resumeFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Runs to the next yield: a WaitForSeconds waits game time, anything else one frame.
        internal void Step()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            resumeFrame = Engine.frameCount + (routine.Current is WaitForSeconds wait ? Engine.Frames(wait.seconds) : 1);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float fixedDeltaTime => Engine.FrameTime;
        public static float time => Engine.frameCount * Engine.FrameTime;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Editor drawing: nothing is drawn here.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }
}
