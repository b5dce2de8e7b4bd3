// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsDestroyed { get { return destroyed; } }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.IsDestroyed; }

        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a)) return !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !Alive(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { if (Alive(obj)) Engine.destroyQueue.Add(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            // Unity keeps only root objects and warns for a child, while this stub marks the root
            // of whatever object it is given.
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components) if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool keepOnLoad, isAsset;
        [NonSerialized] internal bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.active) return false;
                return true;
            }
        }

        internal bool InScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this, true);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(T) == typeof(RectTransform) || typeof(IRectUser).IsAssignableFrom(typeof(T))) MakeRect();
            if (typeof(T) == typeof(RectTransform)) return (T)(Component)transform;
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal void MakeRect()
        {
            if (transform is RectTransform) return;
            Transform old = transform;
            RectTransform rt = new RectTransform { gameObject = this, localPosition = old.localPosition, rotation = old.rotation, localScale = old.localScale };
            rt.children.AddRange(old.children);
            foreach (Transform child in rt.children) child.parentTransform = rt;
            if (old.parent != null) old.parent.children[old.parent.children.IndexOf(old)] = rt;
            rt.parentTransform = old.parent;
            components[0] = rt;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Live()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        internal override bool IsDestroyed { get { return destroyed || owner.destroyed; } }

        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        /// <summary>
        /// Unity derives rotation from the parents; here it is a plain field that parenting never
        /// changes.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        /// <summary>Keeps localPosition, so a child built at (0,0) sits on its parent.</summary>
        public void SetParent(Transform newParent)
        {
            // Unity's SetParent(Transform) keeps the world position by default, while this one
            // keeps localPosition, so a moved child lands elsewhere.
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        /// <summary>
        /// Unlike Unity, the world position is only the sum of local positions up the chain, and
        /// the parents' rotation and scale play no part. For example, a child at (1,0) under a
        /// parent at (2,3) sits at (3,3).
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void Translate(Vector3 translation) { localPosition = localPosition + rotation * translation; }

    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        [NonSerialized] internal bool awoken, enabledState, started;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.Refresh(gameObject, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            coroutines.Add(c);
            Engine.Step(this, c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.stopped = true;
            coroutines.Clear();
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal bool stopped;
        internal float wait;
        internal bool timed;
        internal int frame;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
