// Stand-in for the Unity engine's built-in components and assets (animator, materials, renderers, physics
// bodies and colliders, camera, canvas): each keeps what the scripts set so that a reader can see it;
// nothing is drawn, animated or simulated. It is not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<string> triggersSet = new List<string>();

        /// <summary>The last state that Play started.</summary>
        public string playedState { get; private set; }
        /// <summary>Every trigger set, in order.</summary>
        public IReadOnlyList<string> triggers => triggersSet;

        public void Play(string stateName) => playedState = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetTrigger(string name) => triggersSet.Add(name);
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material() { }

        public Material(Material source)
        {
            if (source == null) return;
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0f;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var value) ? value : null;
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };

        public Material material
        {
            get => materials[0];
            set => materials[0] = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Rigidbody : Component
    {
        /// <summary>The sum of the forces added.</summary>
        public Vector3 force { get; private set; }

        public void AddForce(Vector3 added) => force += added;
    }

    public class Collider : Component { }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.LiveObjects()
            .Where(go => go.tag == "MainCamera")
            .Select(go => go.GetComponent<Camera>())
            .FirstOrDefault(camera => camera != null && camera.enabled);

        // Screen and world points are the same here: one screen unit is one world unit.
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public string sortingLayerName;
        public int sortingOrder;
        public float scaleFactor = 1f;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}
