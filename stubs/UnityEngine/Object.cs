// A plain stand-in for the Unity engine, which can't be had here: objects, components and
// behaviours, with only the members the scripts, the example and the tests call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Base of all that a scene holds; a destroyed object compares equal to null, as in the engine.
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void DestroyImmediate(Object obj)
        {
            Host.Destroy(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        // A new object is active and joins the scene after the objects made before it.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity also takes a path of names split by '/' and
            // searches down it.
            return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Host.Activate(this, value);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                Host.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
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

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Self and active children, as the engine gives them.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(gameObject, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(routine);
        }

        public void Invoke(string methodName, float time)
        {
            Host.Invoke(this, methodName, time);
        }
    }

    // Position is the parent's position plus localPosition; rotation is kept as it is set.
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// localEulerAngles and rotation are two separate fields here, so setting one, or calling
        /// Rotate, leaves the other as it was, unlike Unity, where both read and write the same
        /// rotation.
        /// </summary>
        public Vector3 localEulerAngles;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // The parent's rotation and scale are left out, so this matches Unity only while every
            // parent has no rotation and a scale of one.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        // Gizmos draw nothing here, so no matrix is ever read.
        public Matrix4x4 localToWorldMatrix
        {
            get { return new Matrix4x4(); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(float x, float y, float z)
        {
            // The offset is added as it stands, ignoring the object's rotation, whereas Unity's
            // default moves along the object's own axes.
            localPosition = localPosition + new Vector3(x, y, z);
        }

        // Angles read back in [0, 360), as the engine gives them.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles = new Vector3(Wrap(localEulerAngles.x + xAngle), Wrap(localEulerAngles.y + yAngle), Wrap(localEulerAngles.z + zAngle));
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }
}
