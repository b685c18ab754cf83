// Stand-in for the Unity engine (UnityEngine): objects, the GameObject tree, components and
// behaviours. A destroyed Object equals null; Destroy takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj) => World.Destroy(obj);

        /// <summary>Only prefabs from Resources can be copied: the copy is built again from its layout.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Any Object other than a GameObject throws here, while Unity's Instantiate clones any
            // Object, components included.
            GameObject prefab = original as GameObject ?? throw new NotSupportedException("Instantiate takes a prefab");
            return (T)(Object)Layout.Instantiate(prefab, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Layout.Instantiate(original, t => { t.position = position; t.rotation = rotation; });
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return World.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;
        internal string[] layout;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            inScene = !Layout.buildingPrefab;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (inScene) World.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A first activation wakes the behaviours that have not had Awake.</summary>
        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent when the active state changes, unlike Unity, which
            // sends both.
            active = value;
            if (value) World.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (!Layout.building && inScene && activeInHierarchy && c is MonoBehaviour b) World.Awake(b);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>Calls the method of that name on every behaviour of this object, public or private.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no behaviour has is passed over silently, while Unity's
            // SendMessage logs an error by default when it finds no receiver.
            foreach (var b in GetComponents<MonoBehaviour>()) World.Send(b, methodName, value);
        }

        /// <summary>By name, or by path when the name holds '/', over the active objects of the scene.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/', 2);
            foreach (var go in World.SceneObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => World.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking(string methodName) => World.invokes.Any(i => i.owner == this && i.method == methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;

        public Vector3 localPosition { get => localPos; set => localPos = value; }

        public Vector3 position
        {
            // No scale is kept, so world position and rotation follow only the parents' positions
            // and rotations, while Unity also applies each parent's scale.
            get => parent == null ? localPos : parent.position + parent.rotation * localPos;
            set => localPos = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRot : parent.rotation * localRot;
            set => localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else World.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (gameObject.inScene) World.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = parentTransform?.children;
            if (siblings == null) return;
            siblings.Remove(this);
            // A root object keeps its place here, while Unity reorders root objects among the
            // scene's roots too.
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        /// <summary>By path over the children, inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// A separate component beside the Transform here, while in Unity RectTransform derives
        /// from Transform and takes its place.
        /// </summary>
        public Vector3 localPosition => transform.localPosition;
    }

    public class Coroutine { }
    public class WaitForEndOfFrame { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera on any active object, with no tag or enabled check, while Unity returns
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => World.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Sprite : Object { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// Draws nothing, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
        public static int frameCount;
    }

    public static class Application
    {
        public static void Quit() => World.Quit();
    }
}

// UIManager names this namespace and uses nothing of it.
namespace UnityEngine.Rendering
{
    static class Nothing { }
}
