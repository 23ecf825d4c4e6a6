// Stand-in for the Unity engine, not Unity's code: objects, components and the transform
// hierarchy, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // As in Unity, a destroyed object equals null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = (object)a == null || a.destroyed;
            bool bGone = (object)b == null || b.destroyed;
            if (aGone || bGone)
                return aGone && bGone;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Only the name is returned; Unity also appends the type in brackets after the name.
            return name;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
                Engine.destroyQueue.Add((obj, Engine.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component component ? component.gameObject : target as GameObject;
            go.keepOnLoad = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.layer = original.layer;
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components)
                copy.Attach(component.Copy());
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        public int layer;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { owner = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            }
            return Attach((Component)Activator.CreateInstance(type));
        }

        internal Component Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component) && !component.destroyed)
                    return component;
            }
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        // Itself, then its parents.
        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        // Itself, then its active children, depth first.
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeInHierarchy)
                    continue;
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            // A name containing '/' is compared whole here, while Unity reads it as a path down
            // the hierarchy.
            return Engine.objects.Find(go => !go.destroyed && go.activeInHierarchy && go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag just finds nothing here, while Unity throws a UnityException for a
            // tag not defined in its tag list.
            return Engine.objects.Find(go => !go.destroyed && go.activeInHierarchy && go.tag == tag);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        internal Component Copy()
        {
            // MemberwiseClone leaves fields that point at objects in the copied hierarchy still
            // pointing at the originals, while Unity's Instantiate redirects such references to
            // the clones.
            Component component = (Component)MemberwiseClone();
            component.awoken = false;
            component.started = false;
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return owner.GetComponentInParent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return owner.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine to its first yield at once; the engine resumes it after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(coroutine => coroutine.owner == this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        public Transform parent { get; private set; }
        public Quaternion rotation = Quaternion.identity;

        // World position; children follow their parent.
        public Vector3 position
        {
            // Only the parent's position is added here. Unity also applies the parent's rotation
            // and scale, and in this stub a parent's rotation is not passed on to its children at
            // all.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Keeps the world position, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
            position = world;
        }
    }
}
