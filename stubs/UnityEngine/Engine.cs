// Stand-in for the Unity engine's player loop. Not part of Unity's API: the host (and the tests) drive the game
// through it, in place of the engine: Step runs one frame (Start, FixedUpdate with 2D physics, Update,
// coroutines, LateUpdate, end-of-frame coroutines, destruction, scene loading), Load builds a scene through
// a registered builder, and the lifecycle messages (Awake, OnEnable, ...) are sent as Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    /// <summary>Something a coroutine can wait on until it is done (asynchronous operations).</summary>
    public interface IEngineAwaitable { bool IsDone { get; } }

    public static class Engine
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object target, float time)> toDestroy = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<string> sceneNames = new List<string>();
        private static int loading;
        private static readonly List<Component> deferred = new List<Component>();
        private static float fixedAccumulator;
        private static string pendingScene;

        /// <summary>Printed lines go here (the host prints them).</summary>
        public static Action<string> Log = Console.WriteLine;
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; private set; } = "";

        #region SCENES
        /// <summary>Registers the code that builds a scene, by build index order, under its name.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            if (!sceneNames.Contains(name)) sceneNames.Add(name);
            sceneBuilders[name] = builder;
        }
        public static string SceneName(int index) => index >= 0 && index < sceneNames.Count ? sceneNames[index] : null;
        internal static void RequestLoad(string name) => pendingScene = name;

        /// <summary>Unloads the scene's objects and builds the named scene now; lifecycle messages wait until it is built.</summary>
        public static void Load(string name)
        {
            if (!sceneBuilders.TryGetValue(name, out Action builder))
                throw new ArgumentException("No scene named " + name);
            foreach (GameObject go in objects.ToArray())
                if (!go.isAsset && !go.destroyed && !go.transform.root.gameObject.keptOnLoad && go.transform.parent == null)
                    DestroyNow(go);
            ActiveScene = name;
            Log("[scene] loaded " + name);
            Build(builder);
        }

        /// <summary>Runs code that builds objects as a scene file would: their Awake and OnEnable come once it is done.</summary>
        public static void Build(Action builder)
        {
            loading++;
            try { builder(); }
            finally { loading--; }
            if (loading == 0) FlushDeferred();
        }

        /// <summary>Takes an object built by the host out of the scene: a prefab or other asset, never updated.</summary>
        public static T MakeAsset<T>(T go) where T : Object
        {
            if (go is GameObject g) MarkAsset(g.transform);
            return go;
        }
        private static void MarkAsset(Transform t)
        {
            t.gameObject.isAsset = true;
            objects.Remove(t.gameObject);
            deferred.RemoveAll(c => c.gameObject == t.gameObject);
            foreach (Transform child in t.children) MarkAsset(child);
        }

        /// <summary>Sets the layer names that LayerMask reads.</summary>
        public static void SetLayerName(int layer, string name) => LayerMask.names[layer] = name;
        #endregion

        #region OBJECTS
        internal static void Register(GameObject go) => objects.Add(go);
        /// <summary>The scene's objects (no assets); those that pass the test, if given (a quick one, read before the rest).</summary>
        internal static IEnumerable<GameObject> SceneObjects(Func<GameObject, bool> test = null) =>
            objects.Where(g => !g.destroyed && (test == null || test(g)) && !IsAsset(g)).ToArray();
        public static IEnumerable<GameObject> RootObjects() => SceneObjects().Where(g => g.transform.parent == null);

        private static bool IsAsset(GameObject go) => go.isAsset || go.transform.root.gameObject.isAsset;

        internal static void ComponentAdded(Component c)
        {
            if (IsAsset(c.gameObject)) { c.gameObject.isAsset = true; objects.Remove(c.gameObject); return; }
            if (loading > 0) { deferred.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        private static void FlushDeferred()
        {
            Component[] list = deferred.ToArray();
            deferred.Clear();
            // Every Awake of the batch runs before any OnEnable; Unity calls a script's OnEnable
            // right after its own Awake, before the next script's Awake.
            foreach (Component c in list) if (!c.destroyed && c.gameObject.activeInHierarchy && !c.awoken) { c.awoken = true; Invoke(c, "Awake"); }
            foreach (Component c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Enable(c);
        }

        private static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Invoke(c, "Awake"); }
            Enable(c);
        }
        private static void Enable(Component c)
        {
            if (c is Behaviour b && b.enabledValue && !c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enabledCalled = true;
                Invoke(c, "OnEnable");
            }
        }
        private static void Disable(Component c)
        {
            if (!c.enabledCalled) return;
            c.enabledCalled = false;
            Invoke(c, "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (IsAsset(go)) return;
            var all = new List<Component>();
            CollectTree(go.transform, all);
            if (nowActive)
            {
                if (loading > 0) { deferred.AddRange(all); return; }
                foreach (Component c in all) if (!c.awoken && c.gameObject.activeInHierarchy) { c.awoken = true; Invoke(c, "Awake"); }
                foreach (Component c in all) Enable(c);
            }
            else
            {
                foreach (Component c in all) Disable(c);
                foreach (Coroutine co in coroutines) if (co.owner.gameObject == null || !co.owner.gameObject.activeInHierarchy) co.done = true;
            }
        }
        private static void CollectTree(Transform t, List<Component> list)
        {
            list.AddRange(t.gameObject.components);
            foreach (Transform child in t.children) CollectTree(child, list);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (IsAsset(b.gameObject) || loading > 0) return;
            if (b.enabledValue) { if (b.gameObject.activeInHierarchy) Wake(b); }
            else Disable(b);
        }

        internal static void QueueDestroy(Object obj, float delay = 0f) => toDestroy.Add((obj, Time.time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<Component>();
                CollectTree(go.transform, all);
                foreach (Component c in all) Disable(c);
                foreach (Collider2D c in all.OfType<Collider2D>()) Physics2D.Removed(c);
                foreach (Component c in all) if (c.awoken) Invoke(c, "OnDestroy");
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go.transform);
            }
            else if (obj is Component c)
            {
                Disable(c);
                if (c is Collider2D collider) Physics2D.Removed(collider);
                if (c.awoken) Invoke(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        private static void MarkDestroyed(Transform t)
        {
            foreach (Transform child in t.children.ToArray()) MarkDestroyed(child);
            foreach (Component c in t.gameObject.components) c.destroyed = true;
            t.gameObject.destroyed = true;
            objects.Remove(t.gameObject);
            foreach (Coroutine co in coroutines) if (co.owner.gameObject == t.gameObject) co.done = true;
        }
        #endregion

        #region INSTANTIATE
        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<object, object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            loading++;
            GameObject root;
            try
            {
                root = CloneTree(source.transform, map);
                root.name = source.name + "(Clone)";
                root.transform.SetParent(parent, false);
                if (placed) { root.transform.position = position; root.transform.rotation = rotation; }
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            finally { loading--; }
            if (loading == 0) FlushDeferred();
            return original is GameObject ? root : (Object)map[original];
        }

        private static GameObject CloneTree(Transform source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, source is RectTransform) { layer = source.gameObject.layer, tag = source.gameObject.tag };
            go.activeSelfValue = source.gameObject.activeSelfValue;
            map[source.gameObject] = go;
            map[source] = go.transform;
            go.transform.localPosition = source.localPosition;
            go.transform.localRotation = source.localRotation;
            go.transform.localScale = source.localScale;
            if (source is RectTransform sr && go.transform is RectTransform dr)
            {
                dr.sizeDelta = sr.sizeDelta; dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax; dr.pivot = sr.pivot;
            }
            foreach (Component c in source.gameObject.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = go;
                if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabledValue;
                go.components.Add(copy);
                map[c] = copy;
                deferred.Add(copy);
            }
            foreach (Transform child in source.children)
                CloneTree(child, map).transform.SetParent(go.transform, false);
            return go;
        }

        /// <summary>Public and [SerializeField] fields of the game's types; every field of the stand-ins' own types, which keep their state in properties.</summary>
        private static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType) &&
            (f.IsPublic || IsStandIn(f.DeclaringType) || f.GetCustomAttributes(true).Any(a => a.GetType().Name is "SerializeField" or "OdinSerializeAttribute"));
        private static bool IsStandIn(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro");

        /// <summary>Copies the serialized fields, as Unity's serializer would, pointing references inside the copied tree at the copies.</summary>
        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        private static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type type = value.GetType();
            if (type.IsValueType) return value;
            if (map.TryGetValue(value, out object done)) return done;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            // A dictionary is copied entry by entry; Unity's serializer skips dictionaries, so
            // there the clone keeps what its field initializer made.
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (DictionaryEntry e in dict) copy[CloneValue(e.Key, map)] = CloneValue(e.Value, map);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in list) copy.Add(CloneValue(item, map));
                return copy;
            }
            // A type without [Serializable] is still deep-copied if it has a public parameterless
            // constructor, and otherwise shared with the clone. Unity copies it in neither case,
            // leaving the clone's field as its initializer set it.
            if (!type.IsSerializable && type.GetConstructor(Type.EmptyTypes) == null) return value;
            object clone = type.GetConstructor(AnyInstance, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            map[value] = clone;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                    if (!f.IsStatic && !f.IsNotSerialized) f.SetValue(clone, CloneValue(f.GetValue(value), map));
            return clone;
        }
        #endregion

        #region MESSAGES
        internal static object Invoke(object target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            if (method == null) return null;
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Sends a message to every enabled component of the object, as SendMessage does.</summary>
        public static void Send(GameObject go, string message, params object[] args)
        {
            // The object's active state is not checked, and nothing is logged when no component
            // has the method. Unity's SendMessage skips inactive objects and, by default, logs an
            // error when nothing receives the message.
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed && (!(c is Behaviour b) || b.enabledValue)) Invoke(c, message, args);
        }

        private static IEnumerable<MonoBehaviour> Running() =>
            objects.ToArray().Where(g => !g.destroyed && g.components.Exists(c => c is MonoBehaviour) && g.activeInHierarchy && !IsAsset(g))
                .SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(b => !b.destroyed && b.enabledValue && b.enabledCalled);
        #endregion

        #region FRAME
        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Step(float dt)
        {
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            // The scripts running as the frame begins; those made during the frame start on the next one.
            MonoBehaviour[] running = Running().ToArray();
            foreach (MonoBehaviour b in running)
                if (b.isActiveAndEnabled && !b.started) { b.started = true; Invoke(b, "Start"); }
            fixedAccumulator += Time.deltaTime;
            // There is no cap like Unity's Time.maximumDeltaTime: a long frame runs as many fixed
            // steps as fit, about 50 for Step(1f) at the default 0.02 s.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                // Time.deltaTime keeps the frame's value during these FixedUpdate calls; in Unity
                // it reads fixedDeltaTime there.
                foreach (MonoBehaviour b in running) if (b.isActiveAndEnabled && b.started) Invoke(b, "FixedUpdate");
                Physics2D.Simulate();
                RunCoroutines(typeof(WaitForFixedUpdate));
            }
            foreach (MonoBehaviour b in running) if (b.isActiveAndEnabled && b.started) Invoke(b, "Update");
            RunCoroutines(null);
            foreach (MonoBehaviour b in running) if (b.isActiveAndEnabled && b.started) Invoke(b, "LateUpdate");
            RunCoroutines(typeof(WaitForEndOfFrame));
            foreach (var d in toDestroy.Where(d => d.time <= Time.time).ToArray())
            {
                toDestroy.Remove(d);
                DestroyNow(d.target);
            }
            Input.EndFrame();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        /// <summary>Runs frames of 1/60 s for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += 1f / 60f) Step(1f / 60f);
        }

        /// <summary>Sends OnApplicationQuit to every running script.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Running().ToArray()) Invoke(b, "OnApplicationQuit");
            QuitRequested = true;
        }
        #endregion

        #region COROUTINES
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>
        /// Stops a coroutine. In Unity a yielded IEnumerator runs as a coroutine of its own that its parent waits for,
        /// so the nested routines that it was waiting on run on, as one coroutine.
        /// </summary>
        internal static void Stop(Coroutine co)
        {
            if (co.done) return;
            co.done = true;
            if (co.stack.Count < 2) return;
            co.detached = new Coroutine { owner = co.owner, waitingFor = co.waitingFor, resumeTime = co.resumeTime };
            foreach (IEnumerator nested in co.stack.Reverse().Skip(1)) co.detached.stack.Push(nested);
            coroutines.Add(co.detached);
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && (routine == null || co.stack.Contains(routine))) co.done = true;
        }

        private static void RunCoroutines(Type phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                object w = co.waitingFor;
                bool ready = phase == null
                    ? !(w is WaitForEndOfFrame || w is WaitForFixedUpdate) && IsReady(co)
                    : phase.IsInstanceOfType(w);
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static bool IsReady(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeTime;
                case Coroutine other: return other.done;
                case IEngineAwaitable op: return op.IsDone;
                default: return true;
            }
        }

        private static void Advance(Coroutine co)
        {
            HashSet<IEnumerator> fresh = null;
            while (!co.done && co.stack.Count > 0)
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; break; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                // Stopped from inside a nested routine: that routine goes on in the coroutine that took it over.
                if (co.done && co.detached != null) co = co.detached;
                // As in Unity, a nested coroutine that ends without ever waiting hands back to its parent at the next
                // pass (one that waited hands back at once): code after it never runs in the call that started it.
                if (!more) { co.stack.Pop(); if (co.stack.Count > 0 && fresh != null && fresh.Contains(top)) { co.waitingFor = null; return; } continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); (fresh ??= new HashSet<IEnumerator>()).Add(nested); continue; }
                co.waitingFor = y;
                if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }
        #endregion
    }
}
