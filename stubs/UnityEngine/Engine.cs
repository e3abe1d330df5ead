// Stand-in for the Unity engine: the world of objects, the frame loop, messages, coroutines and
// Instantiate. EngineHost is the stand-in's own class (not engine API) for the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's handle on the stand-in: run frames and reset the world.</summary>
    public static class EngineHost
    {
        /// <summary>True once Application.Quit() was called.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs one frame of dt real seconds.</summary>
        public static void Frame(float dt = 1f / 60f) => World.Frame(dt);

        /// <summary>Runs frames of dt real seconds until that many real seconds have passed or Quit is called.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += dt) World.Frame(dt);
        }

        /// <summary>Empties the world: no objects, time 0, scale 1, no touches, level 0.</summary>
        public static void Reset()
        {
            World.objects.Clear();
            World.kept.Clear();
            World.destroyQueue.Clear();
            World.invokes.Clear();
            World.coroutines.Clear();
            World.pendingStart.Clear();
            World.fixedTime = 0f;
            World.frameCount = 0;
            World.levelToLoad = -1;
            Time.Reset();
            AudioSettings.dspTime = 0;
            Input.touches = new Touch[0];
            Input.acceleration = Vector3.zero;
            Application.loadedLevel = 0;
            Screen.SetResolution(1280, 720, true);
            QuitRequested = false;
        }
    }

    internal static class World
    {
        internal class Repeat
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float next, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static float fixedTime;
        internal static int frameCount;
        internal static int levelToLoad = -1;

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Frame(float dt)
        {
            frameCount++;
            Time.Advance(dt);
            AudioSettings.dspTime += dt;
            RunPendingStarts();
            // The number of fixed steps per frame is not capped. Unity limits how much time they
            // may catch up by its maximum allowed timestep.
            while (fixedTime + 0.02f <= Time.time + 1e-6f)
            {
                fixedTime += 0.02f;
                Time.deltaTime = 0.02f;
                foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "FixedUpdate");
                Physics.Step(0.02f);
                Time.deltaTime = dt * Time.timeScale;
            }
            foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "Update");
            foreach (Coroutine co in coroutines.ToArray()) Resume(co);
            coroutines.RemoveAll(c => c.done);
            foreach (Repeat r in invokes.ToArray())
            {
                for (int n = 0; r.owner != null && Time.time >= r.next && n < 1000; n++)
                {
                    Call(r.owner, r.method);
                    r.next += r.rate > 0f ? r.rate : float.PositiveInfinity;
                }
            }
            invokes.RemoveAll(r => r.owner == null || float.IsPositiveInfinity(r.next));
            EndOfFrame();
        }

        private static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.started && mb.isEnabled) list.Add(mb);
            }
            foreach (MonoBehaviour mb in list)
                if (mb != null && mb.isEnabled && mb.gameObject.activeInHierarchy) yield return mb;
        }

        private static void RunPendingStarts()
        {
            // Behaviours that a Start creates start in the same frame, up to 10 rounds deep.
            bool progress = true;
            for (int round = 0; round < 10 && progress; round++)
            {
                progress = false;
                foreach (MonoBehaviour mb in pendingStart.ToArray())
                {
                    if (mb == null) { pendingStart.Remove(mb); continue; }
                    if (!mb.isEnabled || !mb.gameObject.activeInHierarchy) continue;
                    pendingStart.Remove(mb);
                    mb.started = progress = true;
                    Call(mb, "Main");
                    Call(mb, "Start");
                }
            }
        }

        private static void EndOfFrame()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.due > Time.time + 1e-6f) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
            // Only roots that are not kept are destroyed, and loadedLevel is set. No objects of
            // the new level are built and OnLevelWasLoaded is not sent, unlike Unity.
            if (levelToLoad >= 0)
            {
                int level = levelToLoad;
                levelToLoad = -1;
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parentTransform == null && !kept.Contains(go)) DestroyNow(go);
                Application.loadedLevel = level;
            }
        }

        /// <summary>
        /// Objects are removed without OnDisable or OnDestroy calls, which Unity sends.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parentTransform?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                kept.Remove(go);
                StopCoroutines(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.owner.components.Remove(c);
                coroutines.ForEach(co => { if (co.owner == (object)c) co.done = true; });
            }
            else obj.destroyed = true;
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine co in coroutines)
                for (Transform t = co.owner.owner.transform; t != null; t = t.parentTransform)
                    if (t.gameObject == (object)go) co.done = true;
        }

        // Awake on every behaviour of an active object that has not had it, then its children.
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken) Awake(mb);
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            pendingStart.Add(mb);
            Call(mb, "Awake");
        }

        private static MethodInfo Find(Type type, string name, Func<MethodInfo, bool> fits)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && fits(m)) return m;
            return null;
        }

        private static void Call(MonoBehaviour mb, string name)
        {
            if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo m))
                methods[(mb.GetType(), name)] = m = Find(mb.GetType(), name, x => x.GetParameters().Length == 0);
            if (m != null) Invoke(mb, m, null);
        }

        private static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            object result;
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
        }

        internal static void Send(GameObject go, string name, object value, bool requireReceiver = true)
        {
            if (go == null || !go.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo withValue = null, plain = null;
                if (value != null)
                    withValue = Find(mb.GetType(), name, m => m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0].ParameterType, value));
                if (withValue == null)
                    plain = Find(mb.GetType(), name, m => m.GetParameters().Length == 0);
                if (withValue == null && plain == null)
                {
                    MethodInfo one = Find(mb.GetType(), name, m => m.GetParameters().Length == 1);
                    if (one != null && value == null && !one.GetParameters()[0].ParameterType.IsValueType)
                    {
                        received = true;
                        Invoke(mb, one, new object[] { null });
                    }
                    else if (one != null)
                    {
                        received = true;
                        Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name +
                            "\nCalling function " + name + " with no parameters but the function requires 1.");
                    }
                    continue;
                }
                received = true;
                if (withValue != null)
                    Invoke(mb, withValue, new[] { Convert(value, withValue.GetParameters()[0].ParameterType) });
                else Invoke(mb, plain, null);
            }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        private static bool Accepts(Type type, object value) =>
            type.IsInstanceOfType(value) || (IsNumber(value.GetType()) && IsNumber(type));

        private static bool IsNumber(Type t) => t.IsPrimitive && t != typeof(bool) && t != typeof(char);

        private static object Convert(object value, Type type) =>
            type.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, type);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            co.lastFrame = frameCount;
            co.waitFor = null;
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; Debug.LogException(e); return; }
            // Any yielded value other than WaitForSeconds or a coroutine resumes on the next frame
            // after Update, as null does. Unity resumes WaitForEndOfFrame and WaitForFixedUpdate
            // at their own points in the frame.
            co.waitFor = co.routine.Current as YieldInstruction;
            if (co.waitFor is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
        }

        private static void Resume(Coroutine co)
        {
            // A coroutine keeps running while its object is inactive. Unity stops coroutines when
            // the object is deactivated.
            if (co.done) return;
            if (co.owner == null) { co.done = true; return; }
            if (co.lastFrame >= frameCount) return;
            if (co.waitFor is WaitForSeconds && Time.time < co.resumeAt - 1e-6f) return;
            if (co.waitFor is Coroutine inner && !inner.done) return;
            Step(co);
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CopyObjects(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.objectName = source.name + "(Clone)";
            copy.transform.localPos = position;
            copy.transform.localRot = rotation;
            Awaken(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject CopyObjects(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, true) { tag = source.tag, active = source.active };
            map[source] = copy;
            foreach (Component c in source.components)
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.owner = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyObjects(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Scripts keep their public fields (Unity's serialized ones); engine components keep all their state.
        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool script = from is MonoBehaviour;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (t == typeof(Transform) && f.Name == "parentTransform")) continue;
                    // Private fields marked SerializeField are not copied, though Unity serializes
                    // them.
                    if (script && t != typeof(Behaviour) && (!f.IsPublic || f.IsNotSerialized || f.FieldType.IsGenericType && !(f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))) continue;
                    if (t == typeof(MonoBehaviour)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Renderer r) ((Renderer)to).CopyMaterials(r);
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Non-generic collections such as ArrayList and Hashtable are serializable types, so
            // they are copied field by field here. Unity does not serialize them, so its clone
            // keeps what its constructor made.
            if (value == null || value is string || value.GetType().IsValueType || !value.GetType().IsSerializable) return value;
            object data = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
            foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(data, CopyValue(f.GetValue(value), map));
            return data;
        }
    }
}
