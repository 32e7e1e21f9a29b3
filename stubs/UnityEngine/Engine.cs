// Stand-in for the game engine (UnityEngine): the engine's own part, which the start drives. It runs
// frames (Start, Update, coroutines, OnGUI of active components), loads scenes through the builders
// the start registers, holds prefabs and sprites as resources, plays animation clips whose end sends
// their event method, and takes taps and keys. Not the engine: no rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // An animation clip: its length, the method its end sends, and whether it shows its object
        // at the start (scale 1) or hides it at the end (scale -1).
        internal class Clip { public float myLength; public string myMessage; public int myScale; }

        public const float FRAME_TIME = 1f / 30f;
        public static Action<string> OnLog = Console.WriteLine;
        public static List<string> Errors = new List<string>();
        public static bool HasQuit;

        internal static List<GameObject> myObjects = new List<GameObject>();
        internal static Dictionary<string, Object> myResources = new Dictionary<string, Object>();
        internal static Dictionary<string, Clip> myClips = new Dictionary<string, Clip>();
        internal static bool myIsBuilding;
        internal static KeyCode myKey = KeyCode.None;
        static Dictionary<string, Action> myScenes = new Dictionary<string, Action>();
        static Dictionary<string, MethodInfo> myMethods = new Dictionary<string, MethodInfo>();
        static List<Coroutine> myRoutines = new List<Coroutine>();
        static List<Action> myLater = new List<Action>();
        static AsyncOperation myLoad;
        static string myLoadName;
        static int myFrame;

        public static void Print(string text) { OnLog(text); }

        public static void AddScene(string name, Action build) { myScenes[name] = build; }
        public static void AddClip(string name, float length, string message, int scale)
        {
            myClips[name] = new Clip { myLength = length, myMessage = message, myScale = scale };
        }
        public static void AddResource(string path, Object asset)
        {
            myResources[path] = asset;
            if (asset is GameObject) MarkAsset((GameObject)asset);
        }
        static void MarkAsset(GameObject go)
        {
            go.myAsset = true;
            myObjects.Remove(go);
            foreach (Transform t in go.transform.myChildren) MarkAsset(t.gameObject);
        }

        // Runs an action at the start of the next frame.
        public static void Later(Action action) { myLater.Add(action); }

        public static void Press(KeyCode key) { myKey = key; }

        // Runs one frame; input (a tap, a key) is taken after Start and before Update, as touches are.
        public static void Frame(Action input = null)
        {
            myFrame++;
            // Time always advances a fixed 1/30 s per frame, unlike Unity, where Time.deltaTime is
            // the measured frame time.
            Time.deltaTime = FRAME_TIME;
            List<Action> _later = myLater;
            myLater = new List<Action>();
            foreach (Action a in _later) Guard(a, "Later");
            List<Behaviour> _all = new List<Behaviour>();
            foreach (GameObject go in myObjects.ToArray())
                foreach (Component c in go.myComponents) if (c is Behaviour) _all.Add((Behaviour)c);
            foreach (Behaviour b in _all)
                if (Runs(b) && !b.myStarted) { b.myStarted = true; Call(b, "Start"); }
            if (input != null) Guard(input, "input");
            foreach (Behaviour b in _all) if (Runs(b) && b.myStarted) Call(b, "Update");
            foreach (Coroutine r in myRoutines.ToArray())
            {
                if (!r.myOwner || !r.myOwner.gameObject.activeInHierarchy) r.myDone = true;
                else if (r.myFrame != myFrame && r.Ready()) Guard(r.Step, r.myOwner.GetType().Name);
            }
            myRoutines.RemoveAll(r => r.myDone);
            GUI.myLabels.Clear();
            foreach (Behaviour b in _all) if (Runs(b)) Call(b, "OnGUI");
            if (myLoad != null)
            {
                // Progress climbs a fixed 0.1 per frame up to 0.9, and the scene is switched at
                // the end of the frame once activation is allowed. In Unity, progress follows the
                // real load, though it also holds at 0.9 while activation is off.
                if (myLoad.progress < 0.9f) myLoad.progress = Math.Min(0.9f, myLoad.progress + 0.1f);
                else if (myLoad.allowSceneActivation)
                {
                    AsyncOperation _op = myLoad;
                    myLoad = null;
                    LoadScene(myLoadName);
                    _op.progress = 1f;
                    _op.myDone = true;
                }
            }
            myKey = KeyCode.None;
        }

        static bool Runs(Behaviour b) { return !b.myDestroyed && b.myEnabled && b.myAwoken && b.gameObject.activeInHierarchy; }

        // Sends OnClick to the visible active object of that name, unless its collider is off.
        public static bool Tap(string name)
        {
            GameObject _go = Find(name);
            if (_go == null) return false;
            Collider _collider = _go.GetComponent<Collider>();
            if (_collider != null && !_collider.enabled) return false;
            _go.SendMessage("OnClick");
            return true;
        }

        // The active object of that name that is on screen: under no disabled panel or zero scale.
        public static GameObject Find(string name)
        {
            return myObjects.Find(go => go.name == name && go.activeInHierarchy && Visible(go.transform));
        }
        static bool Visible(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                if (t.localScale.x == 0) return false;
                foreach (Component c in t.gameObject.myComponents) if (c.Hides()) return false;
            }
            return true;
        }

        // The screen as text: every visible label and sprite under its object's name, and the world's
        // sprites that the active camera's view (the screen, centred on the camera) holds.
        public static string Show()
        {
            GameObject _camera = myObjects.Find(go => go.activeInHierarchy && go.GetComponent<Camera>() != null);
            myView = _camera == null ? (Vector3?)null : Position(_camera.transform);
            StringBuilder _text = new StringBuilder();
            foreach (GameObject go in myObjects.ToArray()) if (go.transform.parent == null) Describe(go.transform, _text);
            foreach (string label in GUI.myLabels) _text.AppendLine("GUI: " + label);
            return _text.ToString();
        }
        static Vector3? myView;
        // A position on the stage: its own plus its parents'.
        internal static Vector3 Position(Transform t)
        {
            Vector3 _at = Vector3.zero;
            for (; t != null; t = t.parent) _at += t.localPosition;
            return _at;
        }
        internal static bool Sees(Vector3 at)
        {
            return myView != null && Math.Abs(at.x - myView.Value.x) <= Screen.width / 2 && Math.Abs(at.y - myView.Value.y) <= Screen.height / 2;
        }
        static void Describe(Transform t, StringBuilder text)
        {
            if (!t.gameObject.activeSelf || !Visible(t)) return;
            foreach (Component c in t.gameObject.myComponents)
            {
                string _line = c is Behaviour && !((Behaviour)c).myEnabled ? null : c.Describe();
                if (_line != null) text.AppendLine(t.gameObject.name + ": " + _line);
            }
            foreach (Transform child in t.myChildren) Describe(child, text);
        }

        // Destroys every object, kept or not, and forgets frames' state; resources and scenes stay.
        public static void Reset()
        {
            foreach (GameObject go in myObjects.ToArray()) if (!go.myDestroyed && go.transform.parent == null) Destroy(go);
            myRoutines.Clear();
            myLater.Clear();
            myLoad = null;
            myKey = KeyCode.None;
            Errors.Clear();
            HasQuit = false;
            PlayerPrefs.myPrefs.Clear();
            SceneManager.Clear();
        }

        internal static void LoadScene(string name)
        {
            foreach (GameObject go in myObjects.ToArray())
                if (!go.myDestroyed && go.transform.parent == null && !go.myKeep) Destroy(go);
            int _from = myObjects.Count;
            myIsBuilding = true;
            try { myScenes[name](); }
            finally { myIsBuilding = false; }
            foreach (GameObject go in myObjects.GetRange(_from, myObjects.Count - _from))
                if (go.transform.parent == null && go.activeSelf) Wake(go);
            SceneManager.Loaded(name);
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            myLoadName = name;
            myLoad = new AsyncOperation();
            return myLoad;
        }

        // Awake and OnEnable of every component of an object that has become active, and its children.
        internal static void Wake(GameObject go)
        {
            if (go.myAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.myComponents.ToArray()) Awake(c);
            foreach (Transform t in go.transform.myChildren.ToArray()) Wake(t.gameObject);
        }
        internal static void Awake(Component c)
        {
            if (!c.myAwoken)
            {
                c.myAwoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour && ((Behaviour)c).myEnabled && !c.myDestroyed) Call(c, "OnEnable");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine _routine = new Coroutine { myOwner = owner, myFrame = myFrame };
            _routine.myStack.Push(routine);
            Guard(_routine.Step, owner.GetType().Name);
            if (!_routine.myDone) myRoutines.Add(_routine);
            return _routine;
        }

        // Calls a method without parameters by name, as the engine calls Start, Update and messages.
        internal static void Call(Component c, string method)
        {
            if (c.myDestroyed) return;
            string _key = c.GetType().FullName + "." + method;
            MethodInfo _info;
            if (!myMethods.TryGetValue(_key, out _info))
            {
                for (Type t = c.GetType(); t != null && _info == null; t = t.BaseType)
                    _info = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                myMethods[_key] = _info;
            }
            if (_info != null) Guard(() => _info.Invoke(c, null), _key);
        }

        static void Guard(Action action, string where)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                string _error = "Exception in " + where + ": " + e;
                Errors.Add(_error);
                Print(_error);
            }
        }

        internal static Object Clone(Object original)
        {
            GameObject _source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<Object, Object> _map = new Dictionary<Object, Object>();
            GameObject _copy = CopyTree(_source, null, _map);
            _copy.name = _source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in _map) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, _map);
            // Clones made while a scene builder runs are not woken. Unity's Instantiate calls
            // Awake and OnEnable on an active copy at once.
            if (!myIsBuilding) Wake(_copy);
            return _map[original];
        }
        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject _go = new GameObject(source.name);
            _go.myActive = source.myActive;
            _go.transform.parent = parent;
            _go.transform.localPosition = source.transform.localPosition;
            _go.transform.localScale = source.transform.localScale;
            map[source] = _go;
            map[source.transform] = _go.transform;
            foreach (Component c in source.myComponents)
            {
                if (c is Transform) continue;
                Component _new = (Component)Activator.CreateInstance(c.GetType(), true);
                _new.myGameObject = _go;
                _go.myComponents.Add(_new);
                map[c] = _new;
            }
            foreach (Transform t in source.transform.myChildren) CopyTree(t.gameObject, _go.transform, map);
            return _go;
        }
        static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            // Copies every instance field of the script's own classes, private and unserialized
            // ones included, unlike Unity's Instantiate, which copies only serialized fields.
            // References into the copied tree point to the copies; all other values are shared.
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object _value = f.GetValue(source);
                    Object _mapped;
                    if (_value is Object && map.TryGetValue((Object)_value, out _mapped)) _value = _mapped;
                    f.SetValue(copy, _value);
                }
            if (source is Behaviour) ((Behaviour)copy).myEnabled = ((Behaviour)source).myEnabled;
        }

        internal static void Destroy(Object obj)
        {
            // Destruction here happens at once: the object is flagged destroyed and leaves the
            // live list during the call. Unity's Destroy waits until after the current frame's
            // update loop.
            GameObject _go = obj as GameObject;
            if (ReferenceEquals(_go, null))
            {
                obj.myDestroyed = true;
                if (obj is Component) ((Component)obj).gameObject.myComponents.Remove((Component)obj);
                return;
            }
            _go.transform.parent = null;
            Kill(_go);
        }
        static void Kill(GameObject go)
        {
            go.myDestroyed = true;
            myObjects.Remove(go);
            foreach (Component c in go.myComponents) c.myDestroyed = true;
            foreach (Transform t in go.transform.myChildren.ToArray()) Kill(t.gameObject);
        }
    }
}
