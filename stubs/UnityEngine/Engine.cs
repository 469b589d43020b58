// Stand-in for the Unity engine's player loop: the one class that only the engine's part (the example's
// start and the tests) calls. It registers scenes in build order, holds prefabs, runs frames (scene loads,
// Start, Update, coroutines and Invoke in scaled time), presses keys and buttons, and resets everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double due;
            public int frame;
        }

        sealed class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Pending> invokes = new List<Pending>();
        static int pendingScene = -1;
        static bool building;
        static int frameCount;
        internal static double time;
        internal static int activeScene = -1;

        /// <summary>Every line that Debug printed, errors prefixed "Error: ", warnings "Warning: ".</summary>
        public static readonly List<string> Logs = new List<string>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static string ActiveSceneName => activeScene >= 0 ? scenes[activeScene].name : "";

        /// <summary>Clears every object, scene, timer, input and the dialogue system's state.</summary>
        public static void Reset()
        {
            roots.Clear();
            scenes.Clear();
            routines.Clear();
            invokes.Clear();
            Logs.Clear();
            pendingScene = activeScene = -1;
            building = QuitRequested = Screen.fullScreen = false;
            frameCount = 0;
            time = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Input.Clear();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            PixelCrushers.DialogueSystem.DialogueState.Reset();
        }

        /// <summary>Adds a scene to the build order; build makes its objects, whose fields it sets
        /// before they get Awake. A scene with no build loads empty.</summary>
        public static void AddScene(string name, Action build = null) => scenes.Add((name, build));

        /// <summary>A prefab: an object outside the scene that runs nothing and is not found.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            roots.Remove(prefab);
            prefab.isPrefab = true;
            return prefab;
        }

        /// <summary>A new object placed under parent.</summary>
        public static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            SetParent(child, parent);
            return child;
        }

        public static void Press(KeyCode key) { Input.keysDown.Add(key); }
        public static void Release(KeyCode key) { Input.keysUp.Add(key); }
        public static void Press(string button) { Input.buttonsDown.Add(button); }
        public static void Release(string button) { Input.buttonsUp.Add(button); }
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
        public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

        /// <summary>Runs frames of deltaTime seconds each.</summary>
        public static void Frame(float deltaTime = 0.02f, int count = 1)
        {
            for (int i = 0; i < count; i++) RunFrame(deltaTime);
        }

        static void RunFrame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            time += Time.deltaTime;
            if (pendingScene >= 0) LoadPendingScene();

            foreach (var mb in LiveBehaviours().Where(b => !b.started).ToList())
            {
                if (!mb.live) continue;
                mb.started = true;
                // A Start that returns IEnumerator is only called here, so its body never runs,
                // while Unity runs such a Start as a coroutine.
                Call(mb, "Start", new object[0]);
            }
            foreach (var mb in LiveBehaviours().Where(b => b.started).ToList())
            {
                if (mb.live) Call(mb, "Update", new object[0]);
            }
            foreach (var routine in routines.ToList())
            {
                if (routines.Contains(routine) && frameCount > routine.frame && time + 1e-5 >= routine.due) Step(routine);
            }
            foreach (var pending in invokes.Where(p => time + 1e-5 >= p.due).ToList())
            {
                invokes.Remove(pending);
                if (pending.owner) Call(pending.owner, pending.method, new object[0]);
            }
            Input.EndFrame();
        }

        static void LoadPendingScene()
        {
            foreach (var root in roots.Where(r => !r.keptOnLoad).ToList()) Destroy(root);
            activeScene = pendingScene;
            pendingScene = -1;
            building = true;
            try { scenes[activeScene].build?.Invoke(); }
            finally { building = false; }
            foreach (var root in roots.ToList()) Refresh(root);
        }

        internal static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else pendingScene = index;
        }

        internal static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) Debug.LogError("Scene with build index " + index + " couldn't be loaded");
            else pendingScene = index;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (var root in roots.ToList())
                foreach (var go in Tree(root))
                    if (go.activeInHierarchy) yield return go;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.children.ToList())
                foreach (var descendant in Tree(child)) yield return descendant;
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours() =>
            LiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).Where(mb => mb.live);

        internal static void Created(GameObject go) => roots.Add(go);

        internal static void SetParent(GameObject go, GameObject parent)
        {
            if (go.parentObject != null) go.parentObject.children.Remove(go);
            else roots.Remove(go);
            go.parentObject = parent;
            if (parent != null)
            {
                parent.children.Add(go);
                go.isPrefab = false;
            }
            else if (!go.isPrefab) roots.Add(go);
            Refresh(go);
        }

        /// <summary>Brings every behaviour under go in line with its object's state, as the engine
        /// does: Awake the first time the object is active, then OnEnable/OnDisable on each change.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building || go == null) return;
            foreach (var node in Tree(go).ToList())
            {
                foreach (var mb in node.components.OfType<MonoBehaviour>().ToList())
                {
                    if (node.activeInHierarchy && !mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake", new object[0]);
                    }
                    bool live = node.activeInHierarchy && mb.awoken && mb.enabled && !mb.destroyed;
                    if (live && !mb.live)
                    {
                        mb.live = true;
                        Call(mb, "OnEnable", new object[0]);
                    }
                    else if (!live && mb.live)
                    {
                        mb.live = false;
                        Call(mb, "OnDisable", new object[0]);
                    }
                    // Coroutines end when their object is deactivated or destroyed.
                    if (!node.activeInHierarchy || mb.destroyed) routines.RemoveAll(r => r.owner == mb);
                }
            }
        }

        /// <summary>
        /// Destruction happens at once here: the objects are flagged, OnDisable runs and they leave
        /// the hierarchy inside this call. Unity delays destruction until after the current Update
        /// loop and also calls OnDestroy, which nothing here calls.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var node in Tree(go)) node.destroyed = true;
                Refresh(go);
                foreach (var node in Tree(go)) node.components.ForEach(c => c.destroyed = true);
                if (go.parentObject != null) go.parentObject.children.Remove(go);
                roots.Remove(go);
            }
            else if (obj is Component component)
            {
                // Refresh sees the destroyed behaviour first: OnDisable, and its coroutines end.
                component.destroyed = true;
                Refresh(component.gameObject);
                component.gameObject.components.Remove(component);
            }
            else obj.destroyed = true;
        }

        internal static void KeepOnLoad(Object target)
        {
            // A child here marks its topmost parent as kept, with no warning; Unity warns that
            // DontDestroyOnLoad only works for root objects.
            var go = target as GameObject ?? (target as Component)?.gameObject;
            while (go?.parentObject != null) go = go.parentObject;
            if (go != null) go.keptOnLoad = true;
        }

        /// <summary>Copies original's object with its children and components into the scene; fields
        /// that point inside the copied tree point at the copy.</summary>
        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new NotSupportedException("Only objects and components are copied");
            var copies = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, copies);
                foreach (var pair in copies.Where(p => p.Key is Component).ToList())
                    CopyFields(pair.Key, pair.Value, copies);
            }
            finally { building = wasBuilding; }
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            Refresh(copy);
            return (T)copies[original];
        }

        static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (parent != null) SetParent(copy, parent);
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            foreach (var component in source.components)
            {
                var made = component is Transform && !(component is RectTransform)
                    ? copy.transform
                    : copy.AddComponent(component.GetType());
                if (component is Behaviour behaviour) ((Behaviour)made).enabled = behaviour.enabled;
                copies[component] = made;
            }
            foreach (var child in source.children) CopyTree(child, copy, copies);
            return copy;
        }

        // Public fields are the serialized ones; lists and arrays are copied, not shared.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            // Only public instance fields declared below Component are copied, and delegate fields
            // are skipped. Unity also copies private fields marked SerializeField and copies
            // nested serializable class values, while here any such reference is shared between
            // the original and the copy.
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
                    field.SetValue(to, Remap(field.GetValue(from), copies));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            switch (value)
            {
                case Object o:
                    return copies.TryGetValue(o, out var copy) ? copy : o;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Remap(array.GetValue(i), copies), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Remap(item, copies));
                    return newList;
                default:
                    return value;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        static void Step(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext())
                {
                    routines.Remove(routine);
                    return;
                }
            }
            catch (Exception e)
            {
                routines.Remove(routine);
                Debug.LogError(e.ToString());
                return;
            }
            routine.frame = frameCount;
            // Only WaitForSeconds delays by time. Any other yielded value, a returned Coroutine
            // included, resumes on the next frame, while Unity waits for a yielded coroutine to
            // finish.
            routine.due = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : time;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) =>
            invokes.Add(new Pending { owner = owner, method = method, due = time + delay });

        // SendMessage calls the method on every script of the object; one with no receiver is an error.
        internal static void SendMessage(GameObject go, string method, object[] args)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                received |= Call(mb, method, args);
            if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        /// <summary>Calls a message, public or private, as the engine does; an exception is logged as an
        /// error and the frame goes on. Returns whether the target has the method.</summary>
        internal static bool Call(object target, string method, object[] args)
        {
            MethodInfo found = null;
            for (var type = target.GetType(); type != null && found == null; type = type.BaseType)
            {
                found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && Fits(m.GetParameters(), args));
            }
            if (found == null) return false;
            try { found.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
            return true;
        }

        static bool Fits(ParameterInfo[] parameters, object[] args) =>
            parameters.Length == args.Length
            && parameters.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok);
    }
}
