// Stand-in for the Unity engine, not the engine itself: objects, components and the life of a
// MonoBehaviour, with only what the game's scripts call. Engine.RunFrame drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// There is no equality overload, so a destroyed object is not equal to null here, whereas a
    /// destroyed Unity object compares equal to null.
    /// </summary>
    public class Object
    {
        public string name;

        // A copy with its children and components, at the root, as active as the original.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(original.name + "(Clone)", null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Wake();
            return copy;
        }

        // At the end of the frame that is t seconds away.
        public static void Destroy(GameObject obj, float t = 0f)
        {
            Engine.doomed.Add((Time.time + t, obj));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Wake();
            return component;
        }

        // Calls the method of that name, private ones included, on each MonoBehaviour here.
        public void SendMessage(string methodName, object value = null)
        {
            // Unlike Unity, this also reaches inactive objects and stays silent when no method has
            // the name, where Unity by default logs an error.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.awoken) continue;
                b.awoken = true;
                b.Call("Awake");
            }
            foreach (Transform child in transform) child.gameObject.Wake();
        }

        internal GameObject Copy(string copyName, Transform parent)
        {
            GameObject copy = new GameObject(copyName) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components) if (!(c is Transform)) copy.Attach(c.Copy());
            foreach (Transform child in transform) child.gameObject.Copy(child.gameObject.name, copy.transform);
            return copy;
        }

        internal void Remove()
        {
            transform.parent?.children.Remove(transform);
            Forget();
        }

        void Forget()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Transform child in transform) child.gameObject.Forget();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>
        /// A shallow copy, so references into the original hierarchy and arrays stay shared,
        /// whereas Unity's Instantiate repoints them to the copies.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Step(routine);
        }

        void Step(IEnumerator routine)
        {
            if (gameObject.destroyed || !gameObject.activeInHierarchy || !routine.MoveNext()) return;
            // A zero wait is due in the same frame's timer pass, so yield return null from Start
            // or Update resumes that frame, not the next as in Unity.
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            Engine.timers.Add((Time.time + wait, () => Step(routine)));
        }

        internal void Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            // Ignores the parents' rotation and scale, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // Keeps the world position, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        // Throws on a missing index.
        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            // relativeTo is ignored and angles are simply added, unlike Unity's Space.Self
            // rotation.
            rotation.eulerAngles = rotation.eulerAngles + eulers;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
