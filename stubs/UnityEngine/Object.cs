/*
 * Stands in for Unity's engine: Object, GameObject, Component, Behaviour, MonoBehaviour and the
 * transforms, with only the members that the game's scripts and the player in example/ call. Every
 * GameObject gets a RectTransform, since the whole game is UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Copies a prefab by calling again the function that built it, so that the copy has its
        /// own components and listeners. As in Unity, the copy starts at the scene's root.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = original.build();
            copy.build = original.build;
            Engine.roots.Add(copy);
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            Engine.toDestroy.Add(gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.roots.SelectMany(root => root.ActiveComponents()).OfType<T>().FirstOrDefault();
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.destroyed;
            bool bIsNull = b is null || b.destroyed;
            return aIsNull || bIsNull ? aIsNull == bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal Func<GameObject> build;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// As in Unity, the path starts at a root, and only an active object is found.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/', 2);
            Transform found = Engine.roots.FirstOrDefault(root => root.name == path[0])?.transform;
            if (found != null && path.Length > 1)
            {
                found = found.Find(path[1]);
            }
            return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The components of this object and its children, skipping inactive objects.
        /// </summary>
        internal IEnumerable<Component> ActiveComponents()
        {
            if (!activeSelf)
            {
                yield break;
            }
            foreach (Component component in components)
            {
                yield return component;
            }
            foreach (Transform child in transform)
            {
                foreach (Component component in child.gameObject.ActiveComponents())
                {
                    yield return component;
                }
            }
        }

        internal void DestroyNow()
        {
            if (transform.parent is null)
            {
                Engine.roots.Remove(this);
            }
            else
            {
                transform.parent.children.Remove(transform);
            }
            MarkDestroyed();
        }

        private void MarkDestroyed()
        {
            destroyed = true;
            components.ForEach(component => component.destroyed = true);
            foreach (Transform child in transform)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Active objects only, this one included.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.ActiveComponents().OfType<T>().ToArray();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine up to its first yield; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 position { get; set; }
        public Vector3 eulerAngles { get; private set; }
        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Finds a descendant by a path of names relative to this transform, active or not.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(child => child.gameObject.name == name);
            }
            return found;
        }

        public void SetParent(Transform newParent)
        {
            if (parent is null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent is null)
            {
                Engine.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles += eulers;
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }
}
