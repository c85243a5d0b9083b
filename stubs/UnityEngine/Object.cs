// Stand-in for the Unity engine: objects, game objects, components and the frame loop that the
// engine runs. No rendering, input or physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Nothing here overloads ==, so a destroyed object still compares unequal to null, unlike
        /// Unity, where it compares equal to null.
        /// </summary>
        internal bool destroyed;
        public virtual string name { get; set; }
        public override string ToString() => name;

        public static void Destroy(Object obj)
        {
            // Removal happens at once, unlike Unity, which destroys the object at the end of the
            // current frame.
            if (obj is GameObject go) go.Remove();
            else if (obj is Component component) component.gameObject.components.Remove(component);
        }

        /// Makes a live copy of a game object, a prefab included, and wakes its components.
        public static Object Instantiate(Object original) => ((GameObject)original).Clone();

        /// The components of the given type on the scene's active objects, in an array of that type.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            if (inScene) scene.Add(this);
        }

        public Transform transform { get; }
        public Renderer renderer => GetComponent<Renderer>();
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component
        {
            var component = Attach((Component)Activator.CreateInstance(typeof(T)));
            // Awake runs here even on an inactive game object, unlike Unity, which waits until the
            // object becomes active.
            EngineLoop.Call(component, "Awake");
            return (T)component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// Calls the named method, whatever its access, on each component that has one.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                var method = EngineLoop.Find(component.GetType(), methodName);
                if (method == null) continue;
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal void Remove()
        {
            destroyed = true;
            scene.Remove(this);
            foreach (var child in transform.children.ToArray()) child.gameObject.Remove();
            transform.parent = null;
        }

        internal GameObject Clone()
        {
            // The copy keeps the original's name, unlike Unity, which appends "(Clone)".
            var copy = new GameObject(name, true) { active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip(1))
                copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            // Public fields are copied; a reference to a component of the original points at the copy's, as in Unity.
            for (int i = 1; i < components.Count; i++)
                foreach (var field in components[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var value = field.GetValue(components[i]);
                    int index = value is Component c ? components.IndexOf(c) : -1;
                    field.SetValue(copy.components[i], index < 0 ? value : copy.components[index]);
                }
            foreach (var child in transform.children)
            {
                var childCopy = child.gameObject.Clone().transform;
                childCopy.parent = copy.transform;
                childCopy.localPosition = child.localPosition;
            }
            foreach (var component in copy.components) EngineLoop.Call(component, "Awake");
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// A child keeps its offset from its parent, so it moves with it.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // The world position is the parent's position plus the local offset, with no parent
            // scale or rotation applied, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// The world position stays when the parent changes, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var worldPosition = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
            }
        }
    }

    /// The engine's part: each frame, Start once and then Update on each enabled MonoBehaviour of
    /// each active object.
    public static class EngineLoop
    {
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            var behaviours = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours)
                if (!behaviour.gameObject.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update");
        }

        /// Unloads the scene: every object in it is destroyed.
        public static void ClearScene()
        {
            foreach (var go in GameObject.scene.ToArray()) go.Remove();
            Time.timeScale = 1f;
        }

        /// An exception thrown by a script is logged and the engine goes on, as in Unity.
        internal static void Call(Component component, string methodName)
        {
            try
            {
                Find(component.GetType(), methodName)?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException, component);
            }
        }

        internal static MethodInfo Find(Type type, string methodName)
        {
            for (; type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public |
                                                        BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (method != null) return method;
            }
            return null;
        }
    }
}
