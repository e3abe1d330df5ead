// Stand-in for the Unity engine: objects, components, behaviours and the Transform tree, written from
// how src/ calls them (see ../../README.md). It is not Unity: no scenes, no serialization, no editor.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal YieldInstruction waitFor;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    public class Object
    {
        internal bool destroyed;
        internal string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name;

        public static Object Instantiate(Object original)
        {
            Transform t = original is GameObject g ? g.transform : ((Component)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            World.Instantiate(original, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj != null) World.destroyQueue.Add((obj, Time.time + t));
        }

        /// <summary>
        /// Keeps the root of any object's hierarchy, while Unity's DontDestroyOnLoad only acts on
        /// root GameObjects or on components of root GameObjects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) World.kept.Add(go.transform.root.gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        private string objectTag = "Untagged";

        public GameObject(string name)
        {
            objectName = name;
            AddComponent(typeof(Transform));
            World.objects.Add(this);
        }

        internal GameObject(string name, bool register)
        {
            objectName = name;
            if (register) World.objects.Add(this);
        }

        public string tag { get => objectTag; set => objectTag = value; }
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public Camera camera => GetComponent<Camera>();
        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) World.Awaken(this);
            else World.StopCoroutines(this);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            var c = (Component)Activator.CreateInstance(componentType);
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) World.Awake(mb);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponentInChildren(Type type)
        {
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in transform.children)
                if (child.gameObject.active && (c = child.gameObject.GetComponentInChildren(type)) != null) return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        internal void Collect<T>(List<T> found) where T : Component
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            foreach (Transform child in transform.children)
                if (child.gameObject.active) child.gameObject.Collect(found);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in World.objects)
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName, object value = null) => World.Send(this, methodName, value);

        public void SendMessage(string methodName, SendMessageOptions options) =>
            World.Send(this, methodName, null, options == SendMessageOptions.RequireReceiver);
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag => owner.tag;
        public override string name { get => owner.name; set => owner.name = value; }
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => (T)owner.GetComponentInChildren(typeof(T));
        public T[] GetComponentsInChildren<T>() where T : Component => owner.GetComponentsInChildren<T>();
        public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        /// <summary>
        /// Setting enabled here only stores the flag, whereas Unity also calls OnEnable or
        /// OnDisable on a MonoBehaviour when the value changes.
        /// </summary>
        public bool enabled { get => isEnabled; set => isEnabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);

        public Coroutine StartCoroutine_Auto(IEnumerator routine) => World.StartCoroutine(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            World.invokes.Add(new World.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.Identity;
        internal Vector3 localScl = Vector3.one;

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null) t = t.parentTransform;
                return t;
            }
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Transform parent
        {
            get => parentTransform;
            // World position and rotation are kept, but localScale is left as it was; Unity's
            // parent setter also changes the local scale so that the world scale stays the same.
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => Quaternion.Rotate(rotation, Vector3.forward);
        public Vector3 right => Quaternion.Rotate(rotation, new Vector3(1, 0, 0));
        public Vector3 up => Quaternion.Rotate(rotation, Vector3.up);

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = localPos + Quaternion.Rotate(localRot, Vector3.Scale(localScl, position));
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = parentTransform == null ? position : parentTransform.InverseTransformPoint(position);
            p = Quaternion.Rotate(Quaternion.Inverse(localRot), p - localPos);
            return new Vector3(Divide(p.x, localScl.x), Divide(p.y, localScl.y), Divide(p.z, localScl.z));
        }

        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));

        public Vector3 TransformDirection(Vector3 direction) => Quaternion.Rotate(rotation, direction);

        public Vector3 InverseTransformDirection(Vector3 direction) =>
            Quaternion.Rotate(Quaternion.Inverse(rotation), direction);

        public void Rotate(Vector3 eulerAngles) => localRot = localRot * Quaternion.Euler(eulerAngles);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + Quaternion.Rotate(q, position - point);
            rotation = q * rotation;
        }

        public void Translate(float x, float y, float z) => position = position + TransformDirection(new Vector3(x, y, z));

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        private static float Divide(float a, float b) => b == 0f ? 0f : a / b;
    }
}
