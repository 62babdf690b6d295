// Stand-in for the Unity engine's player loop: the scene's objects, Awake/Start/Update, deferred destruction,
// Instantiate's copy of a tree, messages, and the input that the host feeds each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading;
        internal static bool quitRequested;

        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested { get { return quitRequested; } }

        // Builds a scene as Unity loads one: every object exists before any Awake runs.
        public static void LoadScene(Action build)
        {
            foreach (GameObject go in scene.ToArray())
            {
                DestroyNow(go);
            }
            scene.Clear();
            pendingDestroy.Clear();
            Errors.Clear();
            quitRequested = false;
            Time.time = 0f;
            Time.deltaTime = 0f;
            ResetStatics();
            PlayerPrefs.Reload();
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in scene.ToArray())
            {
                if (go.transform.parent == null)
                {
                    AwakeTree(go);
                }
            }
        }

        // A new process starts with its static fields unset.
        static void ResetStatics()
        {
            // Unlike Unity, where static fields keep their values across scene loads, every
            // LoadScene here sets each writable static field of MonoBehaviour types outside this
            // assembly back to zero or null.
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm == typeof(Engine).Assembly) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                {
                    if (!typeof(MonoBehaviour).IsAssignableFrom(t)) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsLiteral)
                        {
                            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                        }
                    }
                }
            }
        }

        // Takes a tree out of the scene: a prefab that only Instantiate copies.
        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                go.inScene = false;
                scene.Remove(go);
            }
            return root;
        }

        // One frame: Start where it has not run, then Update, then the destruction asked for.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour mb in live)
            {
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in live)
            {
                if (Runs(mb) && mb.started)
                {
                    Call(mb, "Update");
                }
            }
            foreach (var pending in pendingDestroy.ToArray())
            {
                if (pending.Value <= Time.time)
                {
                    pendingDestroy.Remove(pending);
                    if (!pending.Key.destroyed) DestroyNow(pending.Key);
                }
            }
            Input.frameTouches = new Touch[0];
            Input.mouseDown = false;
            Input.mouseUp = false;
            Input.keyDown = KeyCode.None;
        }

        public static void Touch(Vector2 position)
        {
            Input.frameTouches = new[] { new Touch { phase = TouchPhase.Began, position = position } };
        }

        public static void Mouse(Vector2 position, bool down, bool held, bool up)
        {
            Input.mousePosition = position;
            Input.mouseDown = down;
            Input.mouseHeld = held;
            Input.mouseUp = up;
        }

        public static void Key(KeyCode key)
        {
            Input.keyDown = key;
        }

        // Tells every script of the scene, as the device does when the game leaves or comes back.
        public static void Broadcast(string methodName, params object[] args)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.destroyed) Call(mb, methodName, args);
            }
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            return scene.Where(go => !go.destroyed).ToArray();
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb) list.Add(mb);
                }
            }
            return list;
        }

        internal static MethodInfo FindMethod(Type type, string methodName, bool withValue)
        {
            string key = type.FullName + ":" + methodName + ":" + withValue;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            // A value can also go to a method without parameters; one that takes it is preferred.
            int wanted = withValue ? 1 : 0;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == methodName && count <= wanted)
                    {
                        found = m;
                        if (count == wanted) break;
                    }
                }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        static void Call(MonoBehaviour mb, string methodName, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, args.Length > 0);
            if (m != null) Invoke(mb, m, m.GetParameters().Length == 0 ? null : args);
        }

        internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                ReportError(e.InnerException);
            }
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void ReportError(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("ERROR: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static void Register(GameObject go)
        {
            scene.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!loading && c is MonoBehaviour mb && c.gameObject.inScene && c.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        internal static void AwakeTree(GameObject root)
        {
            if (loading) return;
            foreach (GameObject go in Tree(root))
            {
                if (!go.inScene || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                    }
                }
            }
        }

        static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].transform.children)
                {
                    list.Add(child.gameObject);
                }
            }
            return list;
        }

        internal static GameObject Find(string objectName)
        {
            for (int i = scene.Count - 1; i >= 0; i--)
            {
                GameObject go = scene[i];
                if (go.name == objectName && go.activeInHierarchy) return go;
            }
            return null;
        }

        internal static GameObject[] FindWithTag(string tag)
        {
            return scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (GameObject member in Tree(go))
                {
                    member.destroyed = true;
                    foreach (Component c in member.components) c.destroyed = true;
                    scene.Remove(member);
                }
                go.transform.SetParent(null, false);
            }
            else if (obj is Transform t)
            {
                // Unity refuses to destroy a Transform and logs an error, leaving the object
                // alone; here destroying a Transform destroys its whole GameObject tree.
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // Instantiate: copies the tree of the original's object, components with their serialized fields; references
        // into the copied tree point into the copy. The copy is named "X(Clone)" and wakes as a scene object.
        internal static Object Clone(Object original)
        {
            GameObject root = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyObject(root, null, map, pairs);
            copy.name = root.name + "(Clone)";
            foreach (var pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }
            if (!loading) AwakeTree(copy);
            return (Object)map[original];
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var t = (Transform)Activator.CreateInstance(source.transform.GetType(), true);
            // The copy's root has no parent, so its position becomes the source's local position:
            // a child cloned on its own lands away from its world spot, whereas Unity's
            // Instantiate without a position keeps the original's world position.
            t.CopyFrom(source.transform);
            var copy = new GameObject(source.name, t, true) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = t;
            if (parent != null) t.SetParent(parent, false);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                if (!child.destroyed) CopyObject(child.gameObject, t, map, pairs);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
                    bool engineState = t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && !f.Name.Contains("BackingField")
                        && f.Name != "awoken" && f.Name != "started";
                    if (serialized || engineState)
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsValueType) return value;
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, type, map);
                return copy;
            }
            // A reference value that is neither a Unity object, array, generic list nor
            // [Serializable] is shared by original and clone, whereas Unity does not copy such a
            // field and leaves it as the clone's initializer sets it.
            return value;
        }
    }
}
