// Stand-in for the game engine (namespace UnityEngine): objects, components and the hierarchy.
// Not the engine: a plain replacement, written from the scripts' calls, that lets them run on a
// frame loop that a host drives (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// GameObjects join Engine.objects when made, and Destroy only queues a target in
    /// Engine.destroyQueue; once marked destroyed, an object equals null. A Transform tree holds
    /// the hierarchy that activity, Find and the child component searches walk.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object target)
        {
            if (!ReferenceEquals(target, null) && !target.destroyed)
            {
                Engine.destroyQueue.Add(target);
            }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Gives the bare name, where Unity's ToString adds the type in parentheses.
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string other)
        {
            return tag == other;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.GetComponentsInChildren<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return transform.GetComponentInChildren<T>();
        }

        /// <summary>
        /// Runs OnEnable or OnDisable on every behaviour whose object becomes active or inactive in
        /// the hierarchy; the first activation runs Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (!Engine.loading && was != activeInHierarchy)
            {
                Engine.Activate(this, value);
            }
        }

        /// <summary>Calls the method on every behaviour of an active object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            // Compares whole names only, so a path with '/' matches just an object named that way,
            // while Unity's GameObject.Find walks such a path.
            return Engine.objects.Where(g => g.transform.parent == null).SelectMany(g => g.transform.Descendants())
                .Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>The object itself and its active descendants.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return transform.Descendants().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public bool CompareTag(string other)
        {
            return gameObject.CompareTag(other);
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it runs neither OnEnable nor OnDisable, unlike Unity's enabled
        /// property, which calls them.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // Adds the parent's position only, leaving out its rotation and scale, whereas Unity
            // applies the parent's full transform, so a scaled or turned parent gives other
            // positions.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Takes a path such as "TextLabels/Score_text"; inactive children are found too.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.name == part);
            }
            return found;
        }

        public void Rotate(float x, float y, float z)
        {
            // Adds the angles to the Euler values, where Unity composes a rotation in the object's
            // own space, so results differ once several axes turn.
            localEulerAngles = localEulerAngles + new Vector3(x, y, z);
        }

        /// <summary>The direct children.</summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal IEnumerable<Transform> Descendants()
        {
            yield return this;
            foreach (Transform child in children.ToList())
            {
                foreach (Transform t in child.Descendants())
                {
                    yield return t;
                }
            }
        }
    }
}
