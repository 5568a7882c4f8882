// Stand-in of the Unity engine, not the engine: the frame loop and scene loading that a host drives, and the scene manager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: it registers the code that lays out each scene, steps frames, presses keys
    /// and clicks objects.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroys = new List<GameObject>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly HashSet<MonoBehaviour> _awoken = new HashSet<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> _started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void RegisterScene(string name, Action layOut)
        {
            _scenes[name] = layOut;
        }

        /// <summary>
        /// Holds a key ("Space") or a button ("Fire1") down for the next frame.
        /// </summary>
        public static void Press(string name)
        {
            Input.pressed.Add(name);
        }

        public static void Click(GameObject target)
        {
            Send(target, "OnMouseDown");
        }

        /// <summary>
        /// Awake runs on the first frame an active object is seen, not when it is created as in
        /// Unity. Update also runs before the body steps and contact messages, whereas Unity runs
        /// its physics and their callbacks before Update.
        /// </summary>
        public static void Step(float deltaTime)
        {
            if (SceneManager.pending != null) {
                foreach (GameObject o in objects.Where(o => !o.Kept).ToList()) {
                    Remove(o);
                }
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = null;
                _scenes[SceneManager.active]();
            }
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours) {
                if (behaviour.gameObject.activeInHierarchy && _awoken.Add(behaviour)) {
                    Call(behaviour, "Awake");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours) {
                if (behaviour.gameObject.activeInHierarchy && _started.Add(behaviour)) {
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours) {
                if (behaviour.gameObject.activeInHierarchy) {
                    Call(behaviour, "Update");
                }
            }
            foreach (Animator animator in Active<Animator>()) {
                animator.Step();
            }
            foreach (Rigidbody2D body in Active<Rigidbody2D>()) {
                body.Step(deltaTime);
            }
            Contacts();
            foreach (GameObject o in destroys) {
                Remove(o);
            }
            destroys.Clear();
            Input.pressed.Clear();
        }

        /// <summary>
        /// Solid boxes that begin to overlap collide; boxes that stop overlapping, one of them a
        /// trigger, send OnTriggerExit2D to both.
        /// </summary>
        static void Contacts()
        {
            // Any two boxes can touch here, with or without a body, and only OnCollisionEnter2D
            // and OnTriggerExit2D are sent. Unity needs a Rigidbody2D on one side and also sends
            // trigger enter, trigger stay and collision exit messages.
            List<Collider2D> colliders = Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    bool touched = _contacts.Contains((a, b));
                    if (a.Overlaps(b)) {
                        contacts.Add((a, b));
                        if (!touched && !a.isTrigger && !b.isTrigger) {
                            Send(a.gameObject, "OnCollisionEnter2D", new Collision2D());
                            Send(b.gameObject, "OnCollisionEnter2D", new Collision2D());
                        }
                    }
                    else if (touched && (a.isTrigger || b.isTrigger)) {
                        Send(a.gameObject, "OnTriggerExit2D", b);
                        Send(b.gameObject, "OnTriggerExit2D", a);
                    }
                }
            }
            _contacts = contacts;
        }

        static List<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList()) {
                if (!target.destroyed) {
                    Call(behaviour, message, args);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Remove(GameObject o)
        {
            foreach (Transform child in o.transform.children.ToList()) {
                Remove(child.gameObject);
            }
            o.destroyed = true;
            o.transform.parent = null;
            objects.Remove(o);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// A scene loads at the start of the next frame, through the code the host registered for it.
    /// </summary>
    public static class SceneManager
    {
        internal static string pending;
        internal static string active;

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }
    }
}
