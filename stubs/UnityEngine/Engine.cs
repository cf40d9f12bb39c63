// Part of the Unity engine stand-in, outside the engine's own API: what the host and the tests use in
// place of the Unity player. It registers scene builders, makes prefabs, runs frames, presses keys,
// sends the application messages and resets the whole state. Internally it sends the scripts' messages,
// runs coroutines, copies prefabs, destroys objects, loads scenes and finds trigger contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Game time of one frame, before Time.timeScale.
        /// </summary>
        public const float Step = 1f / 30f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static int frameCount;
        internal static Dictionary<KeyCode, int> heldKeys = new Dictionary<KeyCode, int>();

        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        private static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();
        private static string pendingScene;
        private static AsyncOperation pendingAsync;
        private static int hold;
        private static bool endOfFrameRan = true;

        public static string ActiveScene { get; private set; }

        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.Where(go => go.inScene).ToList(); }
        }

        public static void RegisterScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>
        /// A prefab lives outside the scene: no messages, not found, not destroyed by a load.
        /// Objects parented under it become part of it.
        /// </summary>
        public static GameObject MakePrefab(string prefabName)
        {
            var prefab = new GameObject(prefabName);
            prefab.isPrefab = true;
            return prefab;
        }

        /// <summary>
        /// Destroys every object, with its messages, and clears all engine state.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            coroutines = new List<Coroutine>();
            startQueue = new List<MonoBehaviour>();
            pendingDestroys = new List<KeyValuePair<Object, float>>();
            contacts = new HashSet<(SphereCollider, SphereCollider)>();
            heldKeys = new Dictionary<KeyCode, int>();
            builders.Clear();
            pendingScene = null;
            pendingAsync = null;
            ActiveScene = null;
            hold = 0;
            frameCount = 0;
            endOfFrameRan = true;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
        }

        public static void PressKey(KeyCode key)
        {
            if (!heldKeys.ContainsKey(key))
            {
                heldKeys[key] = frameCount + 1;
            }
        }

        public static void ReleaseKey(KeyCode key)
        {
            heldKeys.Remove(key);
        }

        public static void SendApplicationPause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        public static void SendApplicationQuit()
        {
            Broadcast("OnApplicationQuit");
        }

        /// <summary>
        /// Runs frames for the given game seconds at full time scale (at least one frame).
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Step - 0.001f));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            endOfFrameRan = false;
            // Each frame advances game time by the fixed Step times timeScale. In Unity, deltaTime
            // follows the real time the frame took. So here, Run(1f) at scale 1 gives 30 equal
            // frames of about 0.0333 seconds each, however long they really take.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();
            // The frame loop sends only Start and Update. Unity also sends FixedUpdate on its
            // fixed time step and LateUpdate after Update, and no behaviour receives either of
            // those here.
            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            ResumeCoroutines(false);
            // Triggers are checked once per frame, after Update and the coroutines waiting on a
            // plain yield, seconds or a predicate. Unity finds trigger contacts in its physics
            // step, which runs on the fixed time step before Update.
            CheckTriggers();
            ResumeCoroutines(true);
            endOfFrameRan = true;
            // Due destroys run after the end-of-frame coroutines. In Unity, objects are destroyed
            // after the Update loop and before rendering, so a WaitForEndOfFrame there already
            // finds them gone, while here it still sees them.
            RunDestroys();
            AdvanceSceneLoad();
        }

        internal static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.gameObject.inScene;
        }

        internal static bool CanSendMessages(GameObject go)
        {
            return hold == 0 && go.inScene && go.activeInHierarchy;
        }

        // ---- messages

        private static MethodInfo FindMessage(Type type, string message, int arguments)
        {
            MethodInfo found;
            if (messageCache.TryGetValue((type, message), out found))
            {
                return found;
            }
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments);
            }
            messageCache[(type, message)] = found;
            return found;
        }

        /// <summary>
        /// Calls a message if the behaviour has it; an exception is printed and the caller goes on.
        /// An IEnumerator Start runs as a coroutine.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            var method = FindMessage(behaviour.GetType(), message, arguments.Length);
            if (method == null)
            {
                return;
            }
            try
            {
                var result = method.Invoke(behaviour, arguments);
                if (result is IEnumerator routine)
                {
                    StartCoroutine(behaviour, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static void Broadcast(string message, params object[] arguments)
        {
            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour.awoken && IsRunning(behaviour))
                {
                    Send(behaviour, message, arguments);
                }
            }
        }

        /// <summary>
        /// Awake once, then OnEnable if enabled; the behaviour is queued for Start. Safe to call again.
        /// </summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.destroyed || !CanSendMessages(behaviour.gameObject))
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (!behaviour.destroyed && behaviour.enabled && !behaviour.onEnabled && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.onEnabled = true;
                Send(behaviour, "OnEnable");
                if (!behaviour.started)
                {
                    startQueue.Add(behaviour);
                }
            }
        }

        /// <summary>
        /// OnDisable once after OnEnable; a disabled behaviour's coroutines go on.
        /// </summary>
        private static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour.onEnabled)
            {
                behaviour.onEnabled = false;
                Send(behaviour, "OnDisable");
            }
        }

        /// <summary>
        /// A deactivated or destroyed behaviour is disabled and its coroutines stop.
        /// </summary>
        private static void Sleep(MonoBehaviour behaviour)
        {
            StopCoroutines(behaviour);
            Disable(behaviour);
        }

        internal static void EnabledChanged(Behaviour changed)
        {
            var behaviour = changed as MonoBehaviour;
            if (behaviour == null || !behaviour.awoken || !CanSendMessages(behaviour.gameObject))
            {
                return;
            }
            if (behaviour.enabled)
            {
                Wake(behaviour);
            }
            else
            {
                Disable(behaviour);
            }
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (hold > 0 || !go.inScene || wasActive == go.activeInHierarchy)
            {
                return;
            }
            if (wasActive)
            {
                Deactivate(go);
            }
            else
            {
                Activate(go);
            }
        }

        private static void Activate(GameObject go)
        {
            foreach (var component in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (component is MonoBehaviour behaviour)
                {
                    Wake(behaviour);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        private static void Deactivate(GameObject go)
        {
            foreach (var component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Sleep(behaviour);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        private static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                var queued = startQueue;
                startQueue = new List<MonoBehaviour>();
                foreach (var behaviour in queued)
                {
                    if (!behaviour.started && IsRunning(behaviour))
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                }
            }
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var coroutine in coroutines)
            {
                if (coroutine.owner == (object)owner)
                {
                    coroutine.done = true;
                }
            }
        }

        private static void Advance(Coroutine coroutine)
        {
            while (!coroutine.done)
            {
                var top = coroutine.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    coroutine.done = true;
                    return;
                }
                if (!moved)
                {
                    coroutine.stack.Pop();
                    coroutine.done = coroutine.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                coroutine.waitFor = top.Current;
                coroutine.yieldFrame = frameCount;
                coroutine.endFrame = endOfFrameRan ? frameCount + 1 : frameCount;
                var wait = top.Current as WaitForSeconds;
                coroutine.resumeTime = wait != null ? Time.time + wait.seconds : 0f;
                return;
            }
        }

        private static bool Ready(Coroutine coroutine, bool endOfFrame)
        {
            if (coroutine.waitFor is WaitForEndOfFrame)
            {
                return endOfFrame && coroutine.endFrame <= frameCount;
            }
            if (endOfFrame || coroutine.yieldFrame >= frameCount)
            {
                return false;
            }
            if (coroutine.waitFor is WaitForSeconds)
            {
                return Time.time + 0.0001f >= coroutine.resumeTime;
            }
            var until = coroutine.waitFor as WaitUntil;
            return until == null || until.predicate();
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.done || coroutine.owner.destroyed)
                {
                    continue;
                }
                bool ready;
                try
                {
                    ready = Ready(coroutine, endOfFrame);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    coroutine.done = true;
                    continue;
                }
                if (ready)
                {
                    Advance(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        // ---- copies

        internal static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            hold++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
                copy.name = source.name + "(Clone)";
                foreach (var pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            }
            finally
            {
                hold--;
            }
            if (CanSendMessages(copy))
            {
                Activate(copy);
            }
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
            {
                if (!(component is Transform) && !component.destroyed)
                {
                    map[component] = copy.AttachNew(component.GetType());
                }
            }
            foreach (Transform child in source.transform)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return copy;
        }

        /// <summary>
        /// Copies the fields the engine serializes: public or [SerializeField], base classes too.
        /// </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly && !field.IsNotSerialized)
                    {
                        yield return field;
                    }
                }
            }
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in SerializedFields(source.GetType()))
            {
                bool copied;
                var value = CopyValue(field.GetValue(source), map, out copied);
                if (copied)
                {
                    field.SetValue(target, value);
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, out bool copied)
        {
            copied = true;
            if (value == null)
            {
                return null;
            }
            if (value is Object reference)
            {
                Object mapped;
                return map.TryGetValue(reference, out mapped) ? mapped : reference;
            }
            var type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            if (value is Events.UnityEventBase unityEvent)
            {
                return unityEvent.CopyFor(map);
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    bool ok;
                    copy.SetValue(CopyValue(array.GetValue(i), map, out ok), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    bool ok;
                    copy.Add(CopyValue(item, map, out ok));
                }
                return copy;
            }
            if (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type))
            {
                var copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map);
                return copy;
            }
            copied = false;
            return null;
        }

        // ---- destroys

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null)
            {
                pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        private static void RunDestroys()
        {
            Predicate<KeyValuePair<Object, float>> isDue = p => p.Value <= Time.time + 0.0001f;
            var due = pendingDestroys.FindAll(isDue);
            pendingDestroys.RemoveAll(isDue);
            foreach (var pair in due)
            {
                DestroyNow(pair.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            var go = obj as GameObject;
            if (go == null)
            {
                var component = obj as Component;
                if (component != null)
                {
                    DestroyComponent(component);
                }
                obj.destroyed = true;
                return;
            }
            if (go.activeInHierarchy && go.inScene && hold == 0)
            {
                Deactivate(go);
            }
            DestroyTree(go);
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                DestroyTree(child.gameObject);
            }
            foreach (var component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
                component.destroyed = true;
            }
            behaviours.RemoveAll(b => b.gameObject == (object)go);
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void DestroyComponent(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                Sleep(behaviour);
                if (behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
                behaviours.Remove(behaviour);
            }
            component.gameObject.components.Remove(component);
        }

        // ---- scenes

        internal static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pendingAsync = new AsyncOperation(sceneName);
            return pendingAsync;
        }

        /// <summary>
        /// An asynchronous load climbs over three frames; then, or at once for LoadScene, every scene
        /// object that is not DontDestroyOnLoad is destroyed, the builder runs, and the new active
        /// objects get Awake and OnEnable in creation order.
        /// </summary>
        private static void AdvanceSceneLoad()
        {
            AsyncOperation operation = null;
            if (pendingScene == null && pendingAsync != null)
            {
                // Progress rises by a fixed 0.3 per frame and is capped at 0.9, so the scene loads
                // on the third frame end after the call (0.3, 0.6, then 0.9). In Unity, progress
                // follows the actual loading work instead.
                pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
                if (pendingAsync.progress < 0.9f)
                {
                    return;
                }
                operation = pendingAsync;
                pendingScene = operation.sceneName;
                pendingAsync = null;
            }
            if (pendingScene == null)
            {
                return;
            }
            string sceneName = pendingScene;
            pendingScene = null;
            Action build;
            if (!builders.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var go in SceneObjects)
            {
                if (go.transform.parent == null && !go.dontDestroyOnLoad)
                {
                    DestroyNow(go);
                }
            }
            hold++;
            try
            {
                build();
            }
            finally
            {
                hold--;
            }
            ActiveScene = sceneName;
            foreach (var go in SceneObjects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (var component in go.components.ToArray())
                    {
                        if (component is MonoBehaviour behaviour)
                        {
                            Wake(behaviour);
                        }
                    }
                }
            }
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        // ---- triggers

        /// <summary>
        /// Each pair of active sphere colliders, one of them a trigger, that starts to overlap gets
        /// OnTriggerEnter on the behaviours of both objects.
        /// </summary>
        private static void CheckTriggers()
        {
            // Only sphere colliders take part, and no Rigidbody is needed. Unity uses every
            // collider shape and sends trigger messages only when at least one of the two objects
            // has a Rigidbody.
            var colliders = new List<SphereCollider>();
            foreach (var go in SceneObjects)
            {
                if (go.activeInHierarchy)
                {
                    colliders.AddRange(go.components.OfType<SphereCollider>().Where(c => !c.destroyed));
                }
            }
            var touching = new HashSet<(SphereCollider, SphereCollider)>();
            var entered = new List<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject)
                    {
                        continue;
                    }
                    // Overlap compares the distance between the two transform positions with the
                    // sum of the radii as set. For radii 0.5 and 1, the pair touches up to 1.5
                    // units apart. Unity scales a sphere's radius by its transform's scale and
                    // offsets it by the collider's center.
                    if ((a.transform.position - b.transform.position).magnitude > a.radius + b.radius)
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            // Contacts that end are dropped without any message. Unity sends OnTriggerExit when a
            // contact ends and OnTriggerStay on each physics step while it lasts, and neither is
            // sent here.
            contacts = touching;
            foreach (var (a, b) in entered)
            {
                SendTrigger(a.gameObject, b);
                SendTrigger(b.gameObject, a);
            }
        }

        private static void SendTrigger(GameObject go, Collider other)
        {
            foreach (var component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && IsRunning(behaviour) && !other.destroyed)
                {
                    Send(behaviour, "OnTriggerEnter", other);
                }
            }
        }
    }
}
