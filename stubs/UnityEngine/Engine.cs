// Stand-in for the Unity player's inside: the frame loop on simulated time, the lifecycle messages,
// coroutines and Invoke, Instantiate's deep clone, scene loading and the visibility messages. The start
// (player/) drives it: it registers the scenes, marks prefabs, feeds the pointer and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeAt;
        internal bool done;
    }

    public static class Engine
    {
        public const string DontDestroyScene = "DontDestroyOnLoad";
        /// <summary>
        /// Run steps frames of exactly this much simulated time, while the length of Unity's frames
        /// follows real time.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        /// <summary>How long an asynchronous scene load takes, in unscaled seconds.</summary>
        public const float SceneLoadTime = 0.3f;
        const float FixedStep = 0.02f;
        const double Epsilon = 1e-6;
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string methodName;
            public double at;
            public int frame;
        }

        internal static string ActiveSceneName = string.Empty;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Renderer> renderers = new List<Renderer>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Canvas> canvases = new List<Canvas>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static double pendingAt;
        static AsyncOperation pendingOperation;
        static bool building;
        static int frame;
        internal static double time, unscaledTime, fixedTime;

        #region the start's side
        /// <summary>Registers a scene by name; build creates the objects its scene file would hold.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Takes a built object out of the scene: a prefab, cloned by Instantiate and never run itself.</summary>
        public static void MakePrefab(GameObject prefab) { prefab.sceneName = null; }

        /// <summary>Runs the frame loop for the given simulated seconds at 60 frames a second.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame(FrameTime);
        }

        /// <summary>Removes every object, tween, coroutine and timer; time starts again at 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            roots.Clear();
            behaviours.Clear();
            renderers.Clear();
            colliders.Clear();
            cameras.Clear();
            canvases.Clear();
            coroutines.Clear();
            invokes.Clear();
            DG.Tweening.DOTween.Clear();
            pendingScene = null;
            pendingOperation = null;
            ActiveSceneName = string.Empty;
            frame = 0;
            time = unscaledTime = fixedTime = 0;
            Time.timeScale = 1f;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Input.pointerDown = false;
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>Holds the pointer down at a screen pixel, or lets it go.</summary>
        public static void SetPointer(bool down, Vector2 screenPosition)
        {
            Input.pointerDown = down;
            Input.mousePosition = screenPosition;
        }

        /// <summary>One frame: Start, FixedUpdate steps, Update, Invoke, coroutines, tweens, LateUpdate, visibility.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            time += Time.deltaTime;
            unscaledTime += deltaTime;

            if (pendingScene != null && unscaledTime + Epsilon >= pendingAt) LoadPending();
            Prune();
            foreach (Canvas canvas in canvases.ToArray()) canvas.Fit();

            MonoBehaviour[] active = behaviours.ToArray();
            foreach (MonoBehaviour mb in active)
            {
                if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Send(mb, "Start");
            }

            float frameDelta = Time.deltaTime;
            while (fixedTime + FixedStep <= time + Epsilon)
            {
                fixedTime += FixedStep;
                Time.deltaTime = FixedStep;
                SendAll(active, "FixedUpdate");
            }
            Time.deltaTime = frameDelta;

            SendAll(active, "Update");
            RunInvokes();
            RunCoroutines();
            DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
            SendAll(behaviours.ToArray(), "LateUpdate");
            CheckVisibility();
        }
        #endregion

        #region objects and lifecycle
        internal static void Register(GameObject go)
        {
            objects.Add(go);
            roots.Add(go);
        }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }

        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        internal static bool InScene(GameObject go)
        {
            return !go.destroyed && go.transform.root.gameObject.sceneName != null;
        }

        /// <summary>Objects of the loaded scenes (prefabs left out), in creation order.</summary>
        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (InScene(go)) yield return go;
        }

        static void RegisterComponent(Component component)
        {
            if (component is MonoBehaviour mb) behaviours.Add(mb);
            if (component is Renderer renderer) renderers.Add(renderer);
            if (component is Collider2D collider) colliders.Add(collider);
            if (component is Camera camera) cameras.Add(camera);
            if (component is Canvas canvas) canvases.Add(canvas);
        }

        internal static void Added(Component component)
        {
            RegisterComponent(component);
            if (component is MonoBehaviour mb && !building && InScene(mb.gameObject) && mb.gameObject.activeInHierarchy)
                Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.destroyed && mb.enabledFlag && !mb.onEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            StopCoroutines(mb, null);
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Send(mb, "OnDisable");
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children.ToArray()) Collect(child, list);
        }

        /// <summary>Runs a change of activation or parent, then sends OnEnable / OnDisable where it changed.</summary>
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            if (building || !InScene(go))
            {
                change();
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(go.transform, tree);
            bool[] before = new bool[tree.Count];
            for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
            change();
            for (int i = 0; i < tree.Count; i++)
                if (before[i] && !tree[i].activeInHierarchy) ForEachBehaviour(tree[i], Sleep);
            for (int i = 0; i < tree.Count; i++)
                if (!before[i] && tree[i].activeInHierarchy) ForEachBehaviour(tree[i], Wake);
        }

        static void ForEachBehaviour(GameObject go, Action<MonoBehaviour> action)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) action(mb);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour mb) || building || !InScene(mb.gameObject) || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledFlag) Wake(mb);
            else if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Send(mb, "OnDisable");
            }
        }

        /// <summary>
        /// Everything here happens at the moment of the call, with OnDisable and OnDestroy sent at
        /// once and the object removed, while Unity's Object.Destroy takes effect only after the
        /// current Update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                if (component is MonoBehaviour mb && mb.onEnableCalled) Sleep(mb);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(go.transform, tree);
            bool live = InScene(go) && !building;
            foreach (GameObject g in tree)
            {
                if (!live) continue;
                ForEachBehaviour(g, Sleep);
                ForEachBehaviour(g, mb => { if (mb.awoken) Send(mb, "OnDestroy"); });
            }
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            roots.Remove(go);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
        }

        static void Prune()
        {
            behaviours.RemoveAll(b => b.destroyed);
            renderers.RemoveAll(r => r.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            cameras.RemoveAll(c => c.destroyed);
            canvases.RemoveAll(c => c.destroyed);
        }
        #endregion

        #region messages
        static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                    if (m.Name == name && (parameterCount < 0 || m.GetParameters().Length == parameterCount)) { found = m; break; }
            methodCache[key] = found;
            return found;
        }

        static void SendAll(MonoBehaviour[] list, string message)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.started || FindMethod(mb.GetType(), message, 0) == null || !mb.isActiveAndEnabled) continue;
                Send(mb, message);
            }
        }

        /// <summary>Sends a message to the most derived method of that name, if any; errors are logged.</summary>
        internal static void Send(Component target, string message)
        {
            MethodInfo method = FindMethod(target.GetType(), message, 0);
            if (method == null) return;
            // The return value is dropped. A message written as an IEnumerator, such as
            // IEnumerator Start, therefore never runs its body in this stub, while Unity starts
            // such a message as a coroutine.
            try { method.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static object CallByName(MonoBehaviour target, string methodName, object value)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName, value == null ? 0 : 1) ?? FindMethod(target.GetType(), methodName, -1);
            if (method == null)
            {
                Debug.LogError("Method " + methodName + " not found on " + target.GetType().Name);
                return null;
            }
            try { return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
        #endregion

        #region coroutines and invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!InScene(owner.gameObject) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, methodName = methodName, routine = routine };
            Step(coroutine);
            if (!coroutine.done) coroutines.Add(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.done = true;
                Debug.LogException(e);
                return;
            }
            coroutine.resumeFrame = frame + 1;
            // Only WaitForSeconds delays by scaled time. Any other yielded value, whether null or
            // a Coroutine, resumes on the next frame in this stub, while Unity waits for a yielded
            // Coroutine to finish.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = wait == null ? 0 : time + wait.seconds;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.done || coroutine.owner.destroyed) continue;
                if (frame < coroutine.resumeFrame || time + Epsilon < coroutine.resumeAt) continue;
                Step(coroutine);
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine coroutine in coroutines)
                if (coroutine.owner == owner && (methodName == null || coroutine.methodName == methodName))
                    coroutine.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, at = time + delay, frame = frame });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            invokes.RemoveAll(i => i.owner == owner && (methodName == null || i.methodName == methodName));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.frame >= frame || time + Epsilon < entry.at || !invokes.Contains(entry)) continue;
                invokes.Remove(entry);
                if (!entry.owner.destroyed) CallByName(entry.owner, entry.methodName, null);
            }
        }
        #endregion

        #region Instantiate
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPositionValue = source.transform.position;
            clone.transform.localRotationValue = source.transform.rotation;
            if (!building && InScene(clone) && clone.activeInHierarchy) WakeTree(clone.transform);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            Transform from = source.transform;
            GameObject go = new GameObject(source.name, from is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeFlag = source.activeFlag;
            go.transform.localPositionValue = from.localPositionValue;
            go.transform.localRotationValue = from.localRotationValue;
            go.transform.localScaleValue = from.localScaleValue;
            map[source] = go;
            map[from] = go.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                RegisterComponent(copy);
                map[component] = copy;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                roots.Remove(childCopy);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b) ((Behaviour)target).enabledFlag = b.enabledFlag;
            bool engineType = source.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                CopyFieldsOf(t, source, target, map, engineType);
        }

        /// <summary>Copies the fields Unity serializes: public or [SerializeField], not readonly, of serializable types.</summary>
        static void CopyFieldsOf(Type type, object source, object target, Dictionary<Object, Object> map, bool engineType)
        {
            foreach (FieldInfo field in type.GetFields(AnyInstance))
            {
                if ((field.Attributes & FieldAttributes.NotSerialized) != 0 || field.IsInitOnly || field.IsLiteral) continue;
                if (!engineType && !field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) continue;
                if (TryCopy(field.GetValue(source), map, engineType, out object value)) field.SetValue(target, value);
            }
        }

        static bool TryCopy(object value, Dictionary<Object, Object> map, bool engineType, out object copy)
        {
            copy = value;
            if (value == null) return true;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (value is Object obj)
            {
                if (map.TryGetValue(obj, out Object mapped)) copy = mapped;
                return true;
            }
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    if (!TryCopy(source.GetValue(i), map, engineType, out object element)) return false;
                    array.SetValue(element, i);
                }
                copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    if (!TryCopy(item, map, engineType, out object element)) return false;
                    list.Add(element);
                }
                copy = list;
                return true;
            }
            if (type.Namespace == "UnityEngine" && type.IsValueType) return true;
            bool serializable = type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
                && (type.Namespace == null || !type.Namespace.StartsWith("System"));
            if (!serializable) return engineType;
            object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                CopyFieldsOf(t, value, instance, map, false);
            copy = instance;
            return true;
        }

        static void WakeTree(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) return;
            ForEachBehaviour(t.gameObject, Wake);
            foreach (Transform child in t.children.ToArray()) WakeTree(child);
        }
        #endregion

        #region scenes
        /// <summary>
        /// Every load here finishes SceneLoadTime of unscaled time later, at the start of a frame,
        /// whatever the scene holds. Unity's loading time depends on the scene's content.
        /// </summary>
        internal static AsyncOperation LoadScene(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return operation;
            }
            pendingScene = name;
            pendingAt = unscaledTime + SceneLoadTime;
            pendingOperation = operation;
            return operation;
        }

        /// <summary>Removes the old scene's objects (DontDestroyOnLoad ones stay), builds the new one and wakes it.</summary>
        static void LoadPending()
        {
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            foreach (GameObject root in roots.ToArray())
                if (root.sceneName != null && root.sceneName != DontDestroyScene) Destroy(root);
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            Prune();
            ActiveSceneName = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject root in roots.ToArray())
                if (root.sceneName == name) WakeTree(root.transform);
            operation.isDone = true;
        }
        #endregion

        /// <summary>Only renderers whose object has a script listening for visibility need watching.</summary>
        static bool HasVisibilityReceivers(Renderer renderer)
        {
            List<Component> components = renderer.gameObject.components;
            if (renderer.receiverCheckCount == components.Count) return renderer.hasReceivers;
            renderer.receiverCheckCount = components.Count;
            renderer.hasReceivers = components.Exists(c => c is MonoBehaviour
                && (FindMethod(c.GetType(), "OnBecameVisible", 0) != null || FindMethod(c.GetType(), "OnBecameInvisible", 0) != null));
            return renderer.hasReceivers;
        }

        static void CheckVisibility()
        {
            // Only Camera.main counts in this stub, so a renderer seen by another camera reads as
            // invisible. Unity sends OnBecameVisible when any camera sees the renderer.
            Camera camera = Camera.main;
            foreach (Renderer renderer in renderers.ToArray())
            {
                if (renderer.destroyed || !HasVisibilityReceivers(renderer)) continue;
                bool visible = camera != null && renderer.enabledFlag && renderer.gameObject.activeInHierarchy
                    && InScene(renderer.gameObject) && camera.Sees(renderer.bounds);
                if (visible == renderer.isVisible) continue;
                renderer.isVisible = visible;
                foreach (Component c in renderer.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) Send(mb, visible ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
    }
}
