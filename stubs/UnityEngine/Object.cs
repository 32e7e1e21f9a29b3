// Stand-in for the game engine (UnityEngine): not the engine, a plain replacement of the objects,
// components and their life cycle that the game's scripts call. Engine.cs holds the engine's own
// part that the start drives.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal bool myDestroyed;
        string myName;

        public virtual string name { get { return myName; } set { myName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.myDestroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
        public static void Destroy(Object obj) { if (obj) Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unlike Unity, which keeps only root objects and warns when given a child, this stub
            // climbs to the root and keeps that whole tree; a target that is neither a GameObject
            // nor a Component fails the cast.
            Transform t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.myKeep = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.myObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.myComponents)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> myComponents = new List<Component>();
        internal bool myActive = true, myKeep, myAsset;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.myGameObject = this;
            myComponents.Add(transform);
            Engine.myObjects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return myActive; } }
        public bool activeInHierarchy { get { return myActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Only a switch to active reaches Engine; turning an object off calls nothing here,
            // whereas Unity sends OnDisable to its enabled behaviours.
            bool _was = activeInHierarchy;
            myActive = value;
            if (!_was && activeInHierarchy) Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in myComponents) if (c is T) return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T _found = GetComponent<T>();
            foreach (Transform t in transform.myChildren)
                if (_found == null) _found = t.gameObject.GetComponentInChildren<T>();
            return _found;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.myGameObject = this;
            myComponents.Add(c);
            if (!Engine.myIsBuilding && !myAsset && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.myObjects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in myComponents.ToArray()) Engine.Call(c, methodName);
        }
    }

    public class Component : Object
    {
        internal GameObject myGameObject;
        internal bool myAwoken, myStarted;

        public GameObject gameObject { get { return myGameObject; } }
        public Transform transform { get { return myGameObject.transform; } }
        public override string name { get { return myGameObject.name; } set { myGameObject.name = value; } }
        public T GetComponent<T>() { return myGameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return myGameObject.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName) { myGameObject.SendMessage(methodName); }

        // What the start's `show` prints for this component, and whether it hides its object.
        internal virtual string Describe() { return null; }
        internal virtual bool Hides() { return false; }
    }

    public class Behaviour : Component
    {
        internal bool myEnabled = true;
        public bool enabled
        {
            get { return myEnabled; }
            set
            {
                // Disabling calls nothing in this stub, while Unity calls OnDisable; enabling
                // calls OnEnable only after Awake and on an active object, as in Unity.
                bool _was = myEnabled;
                myEnabled = value;
                if (!_was && value && myAwoken && gameObject.activeInHierarchy) Engine.Call(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        Transform myParent;
        internal List<Transform> myChildren = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return myParent; } set { SetParent(value); } }
        public void SetParent(Transform parent)
        {
            // Only the links change here: localPosition and localScale stay as they were, whereas
            // Unity's SetParent keeps the world position by default and rewrites the local values.
            if (myParent != null) myParent.myChildren.Remove(this);
            myParent = parent;
            if (parent != null) parent.myChildren.Add(this);
        }
    }

    // What StartCoroutine hands back; a coroutine may wait for another by yielding it.
    public class Coroutine
    {
        internal Stack<IEnumerator> myStack = new Stack<IEnumerator>();
        internal MonoBehaviour myOwner;
        internal object myWait;
        internal int myFrame;
        internal bool myDone;

        internal void Step()
        {
            while (myStack.Count > 0)
            {
                IEnumerator _top = myStack.Peek();
                if (!_top.MoveNext()) { myStack.Pop(); continue; }
                if (_top.Current is IEnumerator) { myStack.Push((IEnumerator)_top.Current); continue; }
                myWait = _top.Current;
                return;
            }
            myDone = true;
        }

        internal bool Ready()
        {
            if (myWait is WaitUntil) return ((WaitUntil)myWait).myPredicate();
            if (myWait is AsyncOperation) return ((AsyncOperation)myWait).isDone;
            if (myWait is Coroutine) return ((Coroutine)myWait).myDone;
            return true;
        }
    }

    public sealed class WaitUntil
    {
        internal Func<bool> myPredicate;
        public WaitUntil(Func<bool> predicate) { myPredicate = predicate; }
    }

    public class AsyncOperation
    {
        internal bool myDone;
        public float progress { get; internal set; }
        public virtual bool isDone { get { return myDone; } }
        public bool allowSceneActivation { get; set; } = true;
    }
}
