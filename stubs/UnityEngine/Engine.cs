// Stand-in for the Unity engine's player loop: messages, frames, coroutines, destruction, scene loading and cloning.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal interface IRectUser { }

    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static bool building, quit;
        internal static int loadedScene = -1, frame;
        internal static int? pendingLoad;
        internal static AsyncOperation pendingAsync;

        sealed class Messages
        {
            /// <summary>
            /// Only these messages are ever sent: LateUpdate, OnTriggerStay2D, the collision
            /// messages and Unity's other messages are never called here.
            /// </summary>
            public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, OnGUI, OnDisable, OnDestroy, OnTriggerEnter2D, OnTriggerExit2D;
        }
        static Dictionary<Type, Messages> messages = new Dictionary<Type, Messages>();

        static Messages Of(Behaviour b)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue(type, out Messages m))
            {
                m = new Messages();
                foreach (FieldInfo f in typeof(Messages).GetFields())
                {
                    Type[] args = f.Name.StartsWith("OnTrigger") ? new[] { typeof(Collider2D) } : Type.EmptyTypes;
                    for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                    {
                        MethodInfo mi = t.GetMethod(f.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                        if (mi != null) { f.SetValue(m, mi); break; }
                    }
                }
                messages[type] = m;
            }
            return m;
        }

        static void Call(Behaviour b, MethodInfo method, params object[] args)
        {
            if (method == null) return;
            try { method.Invoke(b, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static IEnumerable<GameObject> Live() { return objects.ToArray().Where(go => go.InScene); }

        static IEnumerable<Behaviour> Behaviours(GameObject go) { return go.components.ToArray().OfType<Behaviour>(); }

        /// <summary>Brings a live object's behaviours in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject go, bool subtree)
        {
            if (!go.InScene || building) return;
            foreach (Behaviour b in Behaviours(go))
            {
                if (b.destroyed) continue;
                if (go.activeInHierarchy)
                {
                    if (!b.awoken) { b.awoken = true; Call(b, Of(b).Awake); }
                    if (b.enabled && !b.enabledState && go.activeInHierarchy) { b.enabledState = true; Call(b, Of(b).OnEnable); }
                    else if (!b.enabled && b.enabledState) { b.enabledState = false; Call(b, Of(b).OnDisable); }
                }
                else Stop(b);
            }
            if (subtree) foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject, true);
        }

        /// <summary>A behaviour that stops running: OnDisable if it was enabled, and its coroutines end.</summary>
        static void Stop(Behaviour b)
        {
            if (b.enabledState) { b.enabledState = false; Call(b, Of(b).OnDisable); }
            foreach (Coroutine c in b.coroutines) c.stopped = true;
            b.coroutines.Clear();
        }

        internal static void Step(Behaviour b, Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.stopped)
            {
                c.stopped = true;
                b.coroutines.Remove(c);
                return;
            }
            // Only WaitForSeconds delays the routine; any other yielded value, a nested coroutine
            // included, resumes it next frame, whereas Unity waits for a nested coroutine to
            // finish.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.timed = wait != null;
            c.wait = c.timed ? wait.seconds : 0;
            c.frame = frame;
        }

        /// <summary>Calls a message on the behaviours that were running when the pass began.</summary>
        static void Broadcast(Func<Messages, MethodInfo> message, bool starting = false)
        {
            Behaviour[] targets = Live().Where(go => go.activeInHierarchy).SelectMany(Behaviours)
                .Where(b => !b.destroyed && b.enabledState && b.started != starting).ToArray();
            foreach (Behaviour b in targets)
            {
                if (b.destroyed || !b.enabledState || b.started == starting || !b.gameObject.activeInHierarchy) continue;
                if (starting) b.started = true;
                Call(b, message(Of(b)));
            }
        }

        internal static void SendTrigger(Collider2D self, Collider2D other, bool enter)
        {
            GameObject go = self.gameObject;
            foreach (Behaviour b in Behaviours(go))
                if (!b.destroyed && b.enabledState && go.activeInHierarchy)
                    Call(b, enter ? Of(b).OnTriggerEnter2D : Of(b).OnTriggerExit2D, other);
        }

        internal static void Frame()
        {
            frame++;
            // Every frame lasts exactly one fixed step, so FixedUpdate and physics run at most
            // once per frame; in Unity frame length varies and FixedUpdate may run several times
            // or not at all in one frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            Broadcast(m => m.Start, true);
            if (Time.timeScale > 0)
            {
                Broadcast(m => m.FixedUpdate);
                Physics2D.Step();
            }
            Broadcast(m => m.Update);
            foreach (GameObject go in Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Behaviour b in Behaviours(go))
                {
                    foreach (Coroutine c in b.coroutines.ToArray())
                    {
                        if (c.stopped || c.frame == frame) continue;
                        if (c.timed)
                        {
                            if (Time.timeScale <= 0) continue;
                            c.wait -= Time.deltaTime;
                            if (c.wait > 1e-4f) continue;
                        }
                        Step(b, c);
                    }
                }
            }
            // OnGUI runs once per frame here; Unity calls it at least twice a frame, for layout
            // and repaint, and again for input events.
            Broadcast(m => m.OnGUI);
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            objects.RemoveAll(go => go.destroyed);
            if (pendingAsync != null && pendingAsync.allowSceneActivation) pendingLoad = pendingAsync.scene;
            if (pendingLoad != null) Load(pendingLoad.Value);
        }

        static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject go)
            {
                go.active = false;
                Refresh(go, true);
                foreach (Transform t in Tree(go))
                {
                    foreach (Behaviour b in Behaviours(t.gameObject)) if (b.awoken && !b.destroyed) Call(b, Of(b).OnDestroy);
                    t.gameObject.destroyed = true;
                }
                go.transform.SetParent(null);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b)
                {
                    Stop(b);
                    if (b.awoken) Call(b, Of(b).OnDestroy);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void Load(int index)
        {
            pendingLoad = null;
            pendingAsync = null;
            foreach (GameObject go in Live())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            objects.RemoveAll(go => go.destroyed);
            // An unregistered index throws, after the current scene's objects are already
            // destroyed; Unity logs an error and keeps the current scene.
            if (!scenes.TryGetValue(index, out KeyValuePair<string, Action> scene))
                throw new ArgumentException("No scene is registered at build index " + index);
            loadedScene = index;
            Console.WriteLine("Scene loaded: " + scene.Key);
            int first = objects.Count;
            building = true;
            try { scene.Value(); }
            finally { building = false; }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first)) Refresh(go, false);
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            prefabs.Clear();
            building = quit = false;
            loadedScene = -1;
            frame = 0;
            pendingLoad = null;
            pendingAsync = null;
            Time.timeScale = 1;
            Time.time = Time.deltaTime = 0;
            Input.Reset();
            Physics2D.Reset();
            PlayerPrefs.Reset();
            Random.Reset();
            AudioListener.volume = 1;
            Cloud.Analytics.UnityAnalytics.Reset();
        }

        static IEnumerable<Transform> Tree(GameObject go)
        {
            yield return go.transform;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (Transform t in Tree(child.gameObject)) yield return t;
        }
    }

    /// <summary>Instantiate: copies an object tree and the serialized fields of its components.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position != null)
            {
                copy.transform.localPosition = position.Value;
                copy.transform.rotation = rotation;
            }
            Engine.Refresh(copy, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            if (source.transform is RectTransform) go.MakeRect();
            go.transform.SetParent(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = go;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
            if (IsEngineType(f.DeclaringType)) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializedType(f.FieldType);
        }

        static bool SerializedType(Type t)
        {
            if (t.IsArray) return SerializedType(t.GetElementType());
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // A struct of the game's own is never copied, even when marked Serializable; Unity
            // serializes such structs.
            if (t.IsValueType) return IsEngineType(t);
            // Types in System namespaces are left out, so a List<T> field of a clone keeps the
            // value its constructor gives it; Unity serializes and copies List<T> fields.
            return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (type.IsValueType || type == typeof(string) || IsEngineType(type) || !SerializedType(type)) return value;
            object instance = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
