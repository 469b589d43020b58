// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour, ScriptableObject): plain C# that runs the game's scripts the way the engine
// would, driven by the Engine class. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.name : objectName;
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        // A destroyed object compares equal to null and is false, as in the engine.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);
        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Instantiate(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parentObject;
        internal bool isPrefab, keptOnLoad;
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.Created(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (parentObject != null ? parentObject.activeInHierarchy : !isPrefab);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            if (component is RectTransform rect)
            {
                // UI objects have a RectTransform in place of the plain Transform.
                rect.localPosition = transform.localPosition;
                rect.localScale = transform.localScale;
                rect.rotation = transform.rotation;
                components.Remove(transform);
                transform = rect;
            }
            Attach(component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (var child in go.children) Collect(child, includeInactive, found);
        }

        // Own object first, then up through the parents.
        public T GetComponentInParent<T>()
        {
            for (var go = this; go != null; go = go.parentObject)
            {
                var found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, new object[0]);
        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, new[] { value });

        // Find and FindGameObjectWithTag see active scene objects only.
        public static GameObject Find(string name) => Engine.LiveObjects().FirstOrDefault(go => go.name == name);
        /// <summary>
        /// A tag that matches no object gives null in this stub, where Unity throws a
        /// UnityException if the tag is not defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.LiveObjects().FirstOrDefault(go => go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // This stub adds the parent's position to the local one and ignores the parent's
            // rotation and scale, which Unity's world position takes into account, so rotated or
            // scaled parents give other results here.
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Transform parent
        {
            get => gameObject.parentObject?.transform;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent) => Engine.SetParent(gameObject, newParent ? newParent.gameObject : null);

        public Transform GetChild(int index) => gameObject.children[index].transform;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        bool enabledState = true;

        public bool enabled
        {
            get => enabledState;
            set { enabledState = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // awoken: Awake ran; live: OnEnable ran and OnDisable has not since; started: Start ran.
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var asset = Activator.CreateInstance<T>();
            // Only Awake is called on the new asset in this stub, while Unity also calls OnEnable
            // on a newly created ScriptableObject.
            Engine.Call(asset, "Awake", new object[0]);
            return asset;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
