// A stand-in for the Unity engine: frames in simulated time, physics, coroutines, input and scenes.
// The host (play/) registers scenes, loads one, presses keys and runs frames; there is no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static Scene active;
        internal static string nextScene;
        internal static int frame;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int due;
        }

        public static void Register(string scene, Action builder) => builders[scene] = builder;
        public static bool Has(string scene) => builders.ContainsKey(scene);

        // Ends the old scene, builds the new one, then wakes all its objects.
        public static void Load(string scene)
        {
            nextScene = null;
            foreach (var go in objects)
                go.destroyed = true;
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            active = new Scene(scene);
            builders[scene]();
            foreach (var b in All<MonoBehaviour>())
                Send(b, "Awake");
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                Step();
        }

        public static void Step()
        {
            Input.NextFrame();
            foreach (var b in All<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Call("FixedUpdate");
            Physics();
            Call("Update");
            foreach (var r in routines.ToList())
                if (r.due <= frame && !r.owner.gameObject.destroyed)
                    Resume(r);
            foreach (var go in doomed)
                go.destroyed = true;
            doomed.Clear();
            objects.RemoveAll(go => go.destroyed);
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
            if (nextScene != null)
                Load(nextScene);
            frame++;
        }

        static List<T> All<T>() => objects.SelectMany(go => go.components.OfType<T>()).ToList();

        static void Call(string message)
        {
            foreach (var b in All<MonoBehaviour>().Where(b => b.started))
                Send(b, message);
        }

        // Messages are found by name, private or public.
        internal static object Send(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

        // Bodies move by their velocity; boxes that begin to overlap tell every behaviour of both.
        static void Physics()
        {
            foreach (var body in All<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            var boxes = All<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].Overlaps(boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            var begun = now.Except(touching).ToList();
            touching = now;
            // Any overlapping pair triggers here, unlike Unity, which sends trigger messages only
            // when one of the two has a Rigidbody2D; OnTriggerStay2D and OnTriggerExit2D are never
            // sent.
            foreach (var (a, b) in begun)
            {
                Trigger(a, b);
                Trigger(b, a);
            }
        }

        static void Trigger(Collider2D self, Collider2D other)
        {
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (Send(b, "OnTriggerEnter2D", other) is IEnumerator routine)
                    StartCoroutine(b, routine);
        }

        // Runs at once up to the first yield.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) =>
            Resume(new Routine { owner = owner, body = body });

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            var wait = r.body.Current as WaitForSeconds;
            r.due = frame + (wait == null ? 1 : Math.Max(1, (int)Math.Round(wait.seconds / Time.deltaTime)));
            if (!routines.Contains(r))
                routines.Add(r);
        }
    }

    // One frame is one fixed step of 0.02 s.
    public static class Time
    {
        /// <summary>
        /// The same 0.02 s holds in every message, where Unity's deltaTime inside Update is the
        /// time the last frame took.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// An axis never set reads 0, unlike Unity, which throws for an axis missing from its input
        /// settings.
        /// </summary>
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out var value) ? value : 0;

        // Host side: the key is down in the next frame only; the axis holds until it is set again.
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.active;
        /// <summary>
        /// Any name gives a scene, loaded or not, unlike Unity, which returns an invalid scene for
        /// one that is not loaded.
        /// </summary>
        public static Scene GetSceneByName(string name) => new Scene(name);
        // Takes effect at the end of the frame.
        public static void LoadScene(string name) => Engine.nextScene = name;
    }
}
