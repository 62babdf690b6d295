// Stand-in for the Unity engine: GameObject, its components and its transform tree.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        /// <summary>
        /// A GameObject built with new gets a RectTransform here, while Unity gives it a plain
        /// Transform.
        /// </summary>
        public GameObject(string objectName) : this(objectName, new RectTransform(), true) { }

        internal GameObject(string objectName, Transform newTransform, bool register)
        {
            name = objectName;
            transform = newTransform;
            Attach(newTransform);
            if (register)
            {
                Engine.Register(this);
            }
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.AwakeTree(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component[] GetComponents()
        {
            return components.ToArray();
        }

        public static GameObject Find(string objectName)
        {
            return Engine.Find(objectName);
        }

        public static GameObject[] FindGameObjectsWithTag(string searchTag)
        {
            return Engine.FindWithTag(searchTag);
        }

        public void SendMessage(string methodName)
        {
            Send(methodName, false, null);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, true, value);
        }

        void Send(string methodName, bool hasValue, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !c.destroyed)
                {
                    MethodInfo m = Engine.FindMethod(c.GetType(), methodName, hasValue);
                    if (m == null) continue;
                    received = true;
                    object[] args = m.GetParameters().Length == 0 ? null : new[] { Convert(value, m.GetParameters()[0].ParameterType) };
                    Engine.Invoke(mb, m, args);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
            }
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.Parse(type, value.ToString());
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        internal override string GetName() { return gameObject.name; }
        internal override void SetName(string value) { gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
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
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Only parent offsets are added; the parents' rotation and scale are ignored, unlike
            // Unity, where the world position also applies them.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform FindChild(string childName)
        {
            // Only a direct child with exactly this name matches; Unity also accepts a path such
            // as "a/b" that walks down the hierarchy.
            foreach (Transform child in children)
            {
                if (!child.destroyed && child.gameObject.name == childName)
                {
                    return child;
                }
            }
            return null;
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            rotation = other.rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform rect)
            {
                sizeDelta = rect.sizeDelta;
                anchoredPosition = rect.anchoredPosition;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // The camera maps a 640x1136 screen; world units are screen pixels with the origin at the screen's centre.
    public class Camera : Behaviour
    {
        public const float Width = 640f;
        public const float Height = 1136f;

        public static Camera main
        {
            get
            {
                // The camera's enabled flag is not checked, while Unity's Camera.main returns only
                // an enabled camera tagged MainCamera.
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null) return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Width, p.y / Height, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x - Width / 2, p.y - Height / 2, p.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Width / 2, p.y + Height / 2, p.z); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1)); }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    // No physics engine: a ray hits nothing.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            return false;
        }
    }
}
