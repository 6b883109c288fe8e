// Stand-in for the Unity engine's scene objects and components: a plain replacement with no
// renderer and no real physics, holding only what the scripts in src/ and the example use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>();
        }

        public static GameObject Find(string name) => all.Find(g => g.name == name);

        /// <summary>A Transform, such as a RectTransform, becomes the object's transform.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal void SendMessage(string method, object arg)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                b.Call(method, arg);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// World position is the parent's plus the local offset; rotation doesn't move children. Angles
    /// are kept as Euler degrees, the same locally and in the world.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        public Quaternion localRotation { set => localEulerAngles = value.eulerAngles; }

        public Transform Find(string name) => GameObject.all.Find(g => g.transform.parent == this && g.name == name)?.transform;

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);

        /// <summary>Self space turns the step by the z angle.</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
            {
                float a = localEulerAngles.z * Mathf.PI / 180f;
                translation = new Vector3(translation.x * MathF.Cos(a) - translation.y * MathF.Sin(a), translation.x * MathF.Sin(a) + translation.y * MathF.Cos(a), translation.z);
            }
            position += translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        /// <summary>Calls a method by name, as the engine calls Start, Update and the messages.</summary>
        internal void Call(string method, params object[] args)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    /// <summary>Orthographic; the main one is on the object tagged "MainCamera".</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.all.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            float x = (position.x / Screen.width * 2 - 1) * orthographicSize * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2 - 1) * orthographicSize;
            return new Vector3(c.x + x, c.y + y, c.z + position.z);
        }
    }

    public static class LayerMask
    {
        private static readonly string[] names = { "Default", "groundLay" };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public class Collider2D : Component
    {
        public bool isTrigger;

        /// <summary>True while a collider on one of the mask's layers touches this one.</summary>
        public bool IsTouchingLayers(int layerMask) => Engine.contacts.Any(p =>
            (p.Item1 == this ? p.Item2 : p.Item2 == this ? p.Item1 : null) is Collider2D o && (layerMask & 1 << o.gameObject.layer) != 0);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    /// <summary>Mass 1, no gravity, no collision response.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 forces;
        public void AddForce(Vector2 force) => forces += force;
    }

    public class ConstantForce2D : Component
    {
        public Vector2 force;
    }

    /// <summary>Keeps the parameters it is given, for the host to read.</summary>
    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }
}
