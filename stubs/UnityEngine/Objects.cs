// Stand-in for the Unity engine's object model: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.CloneTree(position - original.transform.position, original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (clone.activeInHierarchy) Engine.Activate(clone, true);
            return clone;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            // Destroying a component here destroys its whole GameObject. Unity removes only that
            // component.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null) return;
            if (t <= 0f) Engine.pendingDestroy.Add(go);
            else Engine.AddTimer(null, t, () => Engine.pendingDestroy.Add(go));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (!Engine.loading && was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { go = this };
            components.Add(c);
            if (!Engine.loading && activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        // Calls the method on every MonoBehaviour here that has it; an argument is dropped for a
        // method that takes none.
        public void SendMessage(string methodName, object value = null)
        {
            // With no receiving method, nothing happens here. Unity's SendMessage requires a
            // receiver by default and logs an error.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                if (Engine.Find(mb.GetType(), methodName) != null) Engine.Call(mb, methodName, value);
        }

        internal GameObject CloneTree(Vector3 offset, string cloneName)
        {
            GameObject go = new GameObject(cloneName) { tag = tag, selfActive = selfActive };
            go.transform.position = transform.position + offset;
            go.transform.localScale = transform.localScale;
            go.transform.rotation = transform.rotation;
            foreach (Component c in components)
            {
                Component copy = c.CloneFor(go);
                go.components.Add(copy);
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CloneTree(offset, child.gameObject.name);
                childCopy.transform.parentT = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        internal virtual Component CloneFor(GameObject owner)
        {
            // Fields are copied as they are, so a reference to another object inside the cloned
            // tree still points at the original. Unity's Instantiate repoints such references at
            // the clones.
            Component c = (Component)MemberwiseClone();
            c.go = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (go != null && !Engine.loading && go.activeInHierarchy) EnabledChanged(value);
            }
        }

        internal virtual void EnabledChanged(bool now) { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            // A name with no matching method is skipped silently when the time comes. Unity logs
            // an error for it.
            Engine.AddTimer(this, time, () => Engine.Call(this, methodName, null));
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            // A name with no method throws MissingMethodException to the caller here. Unity logs
            // an error instead.
            IEnumerator routine = Engine.Invoke(this, methodName, value) as IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, methodName, routine);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, null, routine); }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.Concat(Engine.running))
                if (c.owner == this && c.name == methodName) c.stopped = true;
        }

        public static void print(object message) { Console.WriteLine(message); }

        internal override void EnabledChanged(bool now)
        {
            if (awoken) Engine.Call(this, now ? "OnEnable" : "OnDisable", null);
        }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour c = (MonoBehaviour)base.CloneFor(owner);
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        // Positions are world positions; moving a parent leaves its children where they are.
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return parentT; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform newParent)
        {
            bool was = go.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (!Engine.loading && was != go.activeInHierarchy) Engine.Activate(go, !was);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
        internal bool stopped;
    }
}
