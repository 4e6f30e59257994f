// Stand-in for the Unity engine (not the engine itself): objects, components and the transform
// hierarchy, with only the members that the game's scripts and the example's host call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's components in a list and its transforms in a parent-child tree, leaving
    /// Awake, Start and destruction to the player loop.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>A deep copy of a GameObject: its components' field values and its children.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Passing a component here throws InvalidCastException, whereas Unity would clone the
            // component's whole object and return the copied component.
            GameObject source = (GameObject)(Object)original;
            return (T)(Object)source.Copy(source.name + "(Clone)", parent);
        }

        public static void Destroy(Object obj, float t = 0)
        {
            PlayerLoop.destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        // A destroyed object compares equal to null, as the game's checks expect.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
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

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool keep;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Unlike Unity, this calls no OnEnable or OnDisable on the object's behaviours.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next frame here, whereas Unity calls it inside AddComponent on
            // an active object.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method, private ones too, on every MonoBehaviour of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message with no receiver passes silently, whereas Unity by default logs an error.
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    PlayerLoop.Call(component, methodName, value);
                }
            }
        }

        internal GameObject Copy(string copyName, Transform parent)
        {
            GameObject copy = new GameObject(copyName);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.angle = transform.angle;
            copy.transform.parent = parent;
            foreach (Component component in components)
            {
                if (!(component is Transform))
                {
                    // The clone is a shallow field copy, so its fields still point at the
                    // original's objects, whereas Unity remaps references inside the cloned
                    // hierarchy.
                    Component clone = component.Copy();
                    clone.gameObject = copy;
                    copy.components.Add(clone);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(child.name, copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;
        internal bool started;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>A disabled behaviour gets no Start, Update or LateUpdate; enabling it again calls OnEnable.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                // Disabling calls no OnDisable, unlike Unity.
                bool enabling = value && !isEnabled;
                isEnabled = value;
                if (enabling && awoken)
                {
                    PlayerLoop.Call(this, "OnEnable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }
    }

    /// <summary>Position and a rotation about z; a child's world position follows its parent's.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        internal float angle;

        /// <summary>Setting it keeps the local position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Unity's setter keeps the world position instead.
                if (parentTransform is not null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value is not null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + Rotate(localPosition, parentTransform.rotation.eulerAngles.z); }
            set { localPosition = parentTransform is null ? value : Rotate(value - parentTransform.position, -parentTransform.rotation.eulerAngles.z); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, ParentAngle() + angle); }
            set { angle = value.eulerAngles.z - ParentAngle(); }
        }

        public Transform Find(string childName)
        {
            return children.Find(child => child.name == childName && !child.destroyed);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int childCount
        {
            get { return children.Count; }
        }

        float ParentAngle()
        {
            return parentTransform is null ? 0 : parentTransform.rotation.eulerAngles.z;
        }

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            double radians = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
