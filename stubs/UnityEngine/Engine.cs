// Stand-in for the Unity engine's player loop, input and settings: a plain replacement. The host
// program builds the scene, sets each frame's input and contacts, and calls Engine.Frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { A, D, E, F, J, Q, R, S, W, Space, LeftShift }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>The host sets the held keys, the touches and the held left mouse button.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly List<Vector2> touches = new List<Vector2>();
        public static Vector2? mouse;
        internal static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => new Touch { position = touches[index] };
        public static bool GetMouseButton(int button) => button == 0 && mouse != null;
        public static Vector3 mousePosition => mouse ?? new Vector2();
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public static class Time
    {
        public const float deltaTime = 1f / 60;
        public static float time;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        /// <summary>The pairs of colliders that touch in the coming frames, as the host says.</summary>
        public static readonly List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();
        private static readonly List<(Collider2D, Collider2D)> lastContacts = new List<(Collider2D, Collider2D)>();

        /// <summary>Empties the scene, as loading a new one does.</summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            behaviours.Clear();
            invokes.Clear();
            contacts.Clear();
            lastContacts.Clear();
            Input.keys.Clear();
            Input.touches.Clear();
            Input.mouse = null;
            Input.lastKeys.Clear();
            Time.time = 0;
        }

        /// <summary>
        /// One frame: Start where not yet started, the physics step, the contacts' messages, Update in
        /// the order added, the Invokes that are due; then the clock advances.
        /// </summary>
        public static void Frame()
        {
            foreach (var b in behaviours.Where(b => !b.started).ToList())
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var body in GameObject.all.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                var force = body.forces + (body.GetComponent<ConstantForce2D>()?.force ?? new Vector2());
                body.velocity += force * Time.deltaTime;
                body.forces = new Vector2();
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            foreach (var (a, b) in contacts.ToList())
            {
                Touching(a, b);
                Touching(b, a);
            }
            foreach (var b in behaviours.ToList())
            {
                b.Call("Update");
            }
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                i.target.Call(i.method);
            }
            lastContacts.Clear();
            lastContacts.AddRange(contacts);
            Input.lastKeys.Clear();
            Input.lastKeys.UnionWith(Input.keys);
            Time.time += Time.deltaTime;
        }

        private static void Touching(Collider2D self, Collider2D other)
        {
            if (self.isTrigger || other.isTrigger)
            {
                self.gameObject.SendMessage("OnTriggerStay2D", other);
                return;
            }
            var collision = new Collision2D { gameObject = other.gameObject };
            if (!lastContacts.Contains((self, other)) && !lastContacts.Contains((other, self)))
            {
                self.gameObject.SendMessage("OnCollisionEnter2D", collision);
            }
            self.gameObject.SendMessage("OnCollisionStay2D", collision);
        }
    }
}
