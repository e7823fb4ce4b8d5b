// Stand-in for the engine's object model: objects, game objects, components, transforms and
// scripts. The scene is implicit: a game object the game looks up by name exists (see GameObject.Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Engine.Destroy(o); }
        public static void Destroy(Object o, float t) { Engine.Destroy(o, t); }
        public static void DontDestroyOnLoad(Object o) { Engine.KeepOnLoad(o); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
        public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

        /// <summary>Every live component of that type on an active object, as an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so typeof(GameObject) yields an empty array here,
            // whereas Unity returns the active game objects.
            var found = Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
            var arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return (Object[])arr;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool keepOnLoad;
        internal bool isPrefab;
        internal Func<GameObject> prefabBuilder;
        /// <summary>
        /// Any string can be stored as the tag here; Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            components.Add(new Transform { gameObjectRef = this });
            if (!prefab) Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            // Deactivating notifies nothing here, while Unity calls OnDisable on the object's
            // enabled scripts.
            activeSelf = value;
            if (!before && activeInHierarchy) Engine.Activated(this);
        }

        /// <summary>Finds an active object by name. When nothing of that name is in the scene, the scene is
        /// taken to have held a blank one, which is made now; but an object the game deactivated or
        /// destroyed, or one it makes at run time ("(Clone)"), is not invented.</summary>
        public static GameObject Find(string name)
        {
            return Engine.FindOrMake(name);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObjectRef = this;
            components.Add(c);
            Engine.Attached(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            // A missing component is added and returned when Engine.MadeOnLookup accepts its type;
            // Unity returns null.
            if (Engine.MadeOnLookup(typeof(T))) return (T)(object)AddComponent(typeof(T));
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            var found = Engine.InChildren<T>(this).FirstOrDefault();
            if (found == null && Engine.MadeOnLookup(typeof(T))) return (T)(object)AddComponent(typeof(T));
            return found;
        }

        public T[] GetComponentsInChildren<T>() where T : class { return Engine.InChildren<T>(this).ToArray(); }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options); }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            // options is ignored and each object is sent DontRequireReceiver, so no error is
            // raised; Unity reports one under RequireReceiver when nothing handles the message.
            foreach (var g in Engine.SelfAndDescendants(this).Where(g => g.activeInHierarchy).ToList())
                Engine.Send(g, methodName, null, false, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

        public T GetComponent<T>() where T : class { return gameObjectRef.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObjectRef.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObjectRef.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName) { gameObjectRef.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObjectRef.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObjectRef.BroadcastMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it runs neither OnEnable nor OnDisable, which Unity
        /// calls when enabled changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Coroutines.Start(this, routine, null); }

        /// <summary>Starts the coroutine method of that name on this script, with an optional argument.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            return Engine.Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.Coroutines.Stop(this, methodName); }
        public void StopAllCoroutines() { Engine.Coroutines.Stop(this, null); }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentRef; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentRef != null) parentRef.children.Remove(this);
                parentRef = value;
                if (value != null) value.children.Add(this);
                // Only world position and rotation are kept; localScale stays as it was, whereas
                // Unity also adjusts it to keep the world scale.
                position = p;
                rotation = r;
            }
        }

        Vector3 lossyScale { get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentRef == null ? localPosition : parentRef.position + parentRef.rotation * Vector3.Scale(parentRef.lossyScale, localPosition); }
            set
            {
                if (parentRef == null) { localPosition = value; return; }
                Vector3 s = parentRef.lossyScale;
                Vector3 l = Quaternion.Inverse(parentRef.rotation) * (value - parentRef.position);
                localPosition = new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentRef == null ? localRotation : parentRef.rotation * localRotation; }
            set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public int childCount { get { return children.Count; } }

        /// <summary>The direct child of that name, active or not; a blank one when the scene never had it
        /// and the game did not destroy it.</summary>
        public Transform Find(string childName)
        {
            // Names are compared whole, so a path such as "a/b" is not walked as in Unity, and a
            // child is made where Unity returns null.
            var t = children.FirstOrDefault(c => c.gameObject.name == childName);
            if (t != null || !Engine.MayInvent(childName)) return t;
            var g = new GameObject(childName);
            g.transform.parent = this;
            g.transform.localPosition = Vector3.zero;
            return g.transform;
        }

        /// <summary>The child at that index; blank children are added up to it when the scene never had them.</summary>
        public Transform GetChild(int index)
        {
            // Unity throws for an index out of range instead of adding children.
            while (children.Count <= index)
            {
                var g = new GameObject(name + " child " + children.Count);
                g.transform.parent = this;
                g.transform.localPosition = Vector3.zero;
            }
            return children[index];
        }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
