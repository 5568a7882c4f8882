// Stand-in of the Unity engine, not the engine: objects, components and behaviours, only as far as the game's scripts and their host use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class TextArea : Attribute { }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = original.Copy(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Because of the cast, destroying a component throws InvalidCastException in this
            // stub, whereas Unity removes just that component.
            Engine.destroys.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool Kept => kept || transform.parent != null && transform.parent.gameObject.Kept;

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is called here, while Unity calls them on a change of
            // active state.
            activeSelf = value;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            foreach (Component component in components.Skip(1)) {
                // Components are shallow copies, so a field that pointed at the original object or
                // its parts still points there in the copy, unlike Unity, which redirects such
                // references to the new copies.
                copy.Attach((Component)component.Clone());
            }
            foreach (Transform child in transform.children.ToList()) {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Vector3 _position;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation;

        /// <summary>
        /// The world position; moving an object moves its children with it.
        /// </summary>
        public Vector3 position {
            get => _position;
            set {
                foreach (Transform child in children) {
                    child.position = new Vector3(child._position.x + value.x - _position.x, child._position.y + value.y - _position.y, child._position.z + value.z - _position.z);
                }
                _position = value;
            }
        }

        public Transform parent {
            get => _parent;
            set {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component { }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) { }
    }

    /// <summary>
    /// Plays its one state for stateLength seconds, then calls OnStateExit on its behaviours.
    /// </summary>
    public class Animator : Component
    {
        public float stateLength;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        float _time;

        internal void Step()
        {
            if (_time < stateLength) {
                _time += Time.deltaTime;
                if (_time >= stateLength) {
                    foreach (StateMachineBehaviour behaviour in behaviours) {
                        behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
                    }
                }
            }
        }
    }
}
