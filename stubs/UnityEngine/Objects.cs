// A stand-in for the Unity engine: objects, their components, and the components that src/ uses.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // The copy joins the scene with its own components and wakes at once.
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.components.Clear();
            foreach (var c in original.components)
                copy.components.Add(c.Copy());
            foreach (var c in copy.components)
                c.Relink(original, copy);
            foreach (var b in copy.components.OfType<MonoBehaviour>())
                Engine.Send(b, "Awake");
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        // A prefab is a template that is never in a scene.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab)
                Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // Host side: sets a serialized field, as a scene or prefab file would.
        public void Set(string field, object value) =>
            GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(this, value);

        internal virtual Component Copy() => (Component)MemberwiseClone();

        // Points references to the original object and its components at the copy's own.
        internal void Relink(GameObject from, GameObject to)
        {
            for (var type = GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(this);
                    if (ReferenceEquals(value, from))
                        f.SetValue(this, to);
                    else if (value is Component c && ReferenceEquals(c.gameObject, from))
                        f.SetValue(this, to.components[from.components.IndexOf(c)]);
                }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
    }

    // Moved by the physics step; mass 1 and no gravity.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    // A trigger box centred on its transform.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

        // A copy starts with its own parameters, all unset.
        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>();
            return copy;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    // There is no sound device: playing only counts.
    public class AudioSource : Component
    {
        public int timesPlayed;
        public void Play() => timesPlayed++;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
