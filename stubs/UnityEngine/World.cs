// Stand-in for the Unity engine (UnityEngine): the player loop. This is the host's handle: a new
// empty world, frames at 30 a second, the messages sent by name, Invoke, coroutines, Destroy at
// the end of the frame, trigger contacts, and quitting (OnApplicationQuit, then PlayerPrefs saved).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class World
    {
        public const int FramesPerSecond = 30;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, bool endOfFrame)> coroutines = new List<(MonoBehaviour, IEnumerator, int, bool)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public static bool hasQuit { get; private set; }
        /// <summary>Exceptions thrown by the scripts' messages: logged, and the frame goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        /// <summary>A new empty world: no objects, time at 0, PlayerPrefs read from the working folder.</summary>
        public static void New()
        {
            roots.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); contacts.Clear(); errors.Clear();
            Resources.cache.Clear();
            Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            PlayerPrefs.Load();
            hasQuit = false;
        }

        /// <summary>Every object of the scene, parents before children.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>(roots.ToList().Select(g => g.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        static List<MonoBehaviour> Running() => SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();

        public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds * FramesPerSecond));

        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames && !hasQuit; i++) Frame();
        }

        static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Time.timeScale / FramesPerSecond;
            Time.time += Time.deltaTime;
            foreach (var b in Running().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs once a frame with the frame's deltaTime, and not at all at time
                // scale 0, while Unity runs it on its own fixed time step, as many times a frame
                // as that step needs.
                Call("FixedUpdate");
                Physics.Step(ref contacts);
            }
            Call("Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (!invokes.Remove(i) || i.owner.destroyed) continue;
                if (i.rate > 0) invokes.Add((i.owner, i.method, i.due + i.rate, i.rate));
                Send(i.owner, i.method);
            }
            Resume(false);
            foreach (var a in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Animator>()).ToList()) a.Advance(Time.deltaTime);
            Call("LateUpdate");
            Resume(true);
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        static void Call(string message)
        {
            foreach (var b in Running().Where(b => b.started)) Send(b, message);
        }

        /// <summary>Calls a method by name, public or private, with the value when it takes one.</summary>
        public static void Send(MonoBehaviour b, string name, object value = null)
        {
            if (b.destroyed) return;
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(b.GetType(), name)] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
        }

        /// <summary>Awake for the behaviours under an object that is now active and have not had it.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy) return;
            foreach (var b in go.GetComponents<MonoBehaviour>().Where(b => !b.awoken)) Awake(b);
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) => invokes.Add((owner, method, Time.time + time, rate));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Step(owner, routine);
            return new Coroutine();
        }

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            // Every yielded value but WaitForEndOfFrame, a nested routine or Coroutine among them,
            // resumes in the next frame, while Unity waits for such a routine to finish.
            if (routine.MoveNext()) coroutines.Add((owner, routine, Time.frameCount, routine.Current is WaitForEndOfFrame));
        }

        /// <summary>yield null resumes in the next frame after Update; WaitForEndOfFrame at the frame's end.</summary>
        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.Where(c => c.endOfFrame == endOfFrame && (endOfFrame || c.frame < Time.frameCount)).ToList())
            {
                coroutines.Remove(c);
                if (!c.owner.destroyed && c.owner.gameObject.activeInHierarchy) Step(c.owner, c.routine);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
                if (!(c is Transform)) c.gameObject.components.Remove(c);
                invokes.RemoveAll(i => i.owner == c);
            }
            obj.destroyed = true;
        }

        /// <summary>OnApplicationQuit on every behaviour, then PlayerPrefs written.</summary>
        public static void Quit()
        {
            if (hasQuit) return;
            foreach (var b in SceneObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.awoken).ToList()) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            hasQuit = true;
        }
    }

    /// <summary>Kept in a plain file in the working folder, written when the application quits.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.json";
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Load() => values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        internal static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(values, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    /// <summary>JSON over public fields; text that does not parse gives null.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Public properties are written as well, as System.Text.Json includes them by default,
        /// while Unity's JsonUtility writes serializable fields only.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json)
        {
            // Unity's FromJson throws an ArgumentException on text that does not parse, while this
            // returns default.
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException) { return default; }
        }
    }
}
