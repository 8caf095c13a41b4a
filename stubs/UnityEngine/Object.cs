// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Engine.Instantiate(original);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Only a GameObject can be passed here, unlike Unity, whose Destroy also takes a component
        /// or an asset.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Active().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; internal set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Register(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Engine.AwakePending();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform rect)
            {
                // A RectTransform takes the place of the plain Transform, keeping its place in the tree.
                Transform old = transform;
                rect.localPosition = old.localPosition;
                rect.localScale = old.localScale;
                rect.rotation = old.rotation;
                rect.children = old.children;
                rect.children.ForEach(child => child.parent = rect);
                rect.parent = old.parent;
                if (old.parent != null)
                {
                    old.parent.children[old.parent.children.IndexOf(old)] = rect;
                }
                components[components.IndexOf(old)] = rect;
                transform = rect;
                return component;
            }
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Matches only the exact name, unlike Unity, where a name containing '/' is followed as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Active().FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// A tag that no active object carries, defined or not, gives null here and an empty array
        /// from FindGameObjectsWithTag, unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Active().FirstOrDefault(o => o.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Active().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// This rotation is not combined with the parent's, unlike Unity's rotation, which is the
        /// world rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Adds the parent's world position only and ignores the parents' rotation and scale, which
        /// Unity applies: a child at local (1,0,0) under a parent at (5,0,0) is always at (6,0,0),
        /// however the parent is turned.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parent)
            {
                if (t == other)
                {
                    return true;
                }
            }
            return false;
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
            return new Coroutine();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }
}
