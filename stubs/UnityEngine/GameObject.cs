// Stand-in for the Unity engine (see README.md): the object hierarchy and its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Copies the component's whole object, children and component fields included, and gives the copy's component.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // In this stub a GameObject passed as the original fails this cast, unlike Unity,
            // which copies it. Component fields are also copied as they stand, so references into
            // the original's hierarchy are not redirected to the copy as Unity redirects them.
            Component component = (Component)(Object)original;
            GameObject copy = component.gameObject.Copy(null);
            copy.name = component.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return (T)(Object)copy.components[component.gameObject.components.IndexOf(component)];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in Engine.Objects)
            {
                if (g.activeInHierarchy && g.GetComponent<T>() is T found)
                    return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Only RectTransform is read from the component types, so in this stub any other type
            // passed adds nothing, unlike Unity, which adds each listed component.
            Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Engine.Objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // In this stub only the flag changes, whereas Unity also calls OnEnable or OnDisable
            // on the object's scripts.
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Attach((Component)Activator.CreateInstance(typeof(T)));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                    return found;
            }
            return default(T);
        }

        /// <summary>This object first, then its children that are active themselves, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found != null)
                    break;
                if (child.gameObject.activeSelf)
                    found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>Finds an active object by its name, or by a path of names such as "a/b/c".</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject g in Engine.Objects)
            {
                if (g.activeInHierarchy && g.EndsWith(path))
                    return g;
            }
            return null;
        }

        bool EndsWith(string[] path)
        {
            Transform t = transform;
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.name != path[i])
                    return false;
            }
            return true;
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name, transform.GetType());
            copy.active = active;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            for (int i = 1; i < components.Count; i++)
                copy.Attach(components[i].Clone());
            foreach (Transform child in transform)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        /// <summary>Calls the method, public or private, on every script of this object and its active children.</summary>
        public void BroadcastMessage(string methodName, object parameter)
        {
            foreach (MonoBehaviour script in gameObject.components.FindAll(c => c is MonoBehaviour))
            {
                MethodInfo method = Engine.FindMethod(script.GetType(), methodName, parameter);
                if (method == null)
                    continue;
                try
                {
                    method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { parameter });
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeInHierarchy)
                    child.BroadcastMessage(methodName, parameter);
            }
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } }

        /// <summary>World position: the parents' positions plus this local position.</summary>
        public Vector3 position
        {
            // In this stub the parents' rotation and scale are ignored, unlike Unity, where they
            // also shape the world position.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Vector3 move = new Vector3(x, y, z);
            // With Space.Self this stub turns the move by the local rotation only, while Unity
            // uses the world rotation.
            position = position + (relativeTo == Space.Self ? localRotation * move : move);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
    }
}
