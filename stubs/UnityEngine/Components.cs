// Stand-in for the Unity engine: the built-in components src/ uses (physics, audio, animation,
// rendering, camera, text). No physics engine and no renderer: they keep what is set, and do the
// plain work the README describes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool isEnabled = true;
        public bool enabled { get => isEnabled; set => isEnabled = value; }

        internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBox => new Bounds(center, size);
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the whole speed times deltaTime and always returns true. Unity's SimpleMove
        /// ignores the y speed, adds gravity, stops at colliders and returns whether the controller
        /// is grounded.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            transform.position = transform.position + speed * Time.deltaTime;
            return true;
        }
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip { get; set; }
        public float extremumValue { get; set; }
        public float asymptoteSlip { get; set; }
        public float asymptoteValue { get; set; }
        public float stiffness { get; set; }
    }

    public class WheelCollider : Collider
    {
        public JointSpring suspensionSpring { get; set; }
        public WheelFrictionCurve forwardFriction { get; set; }
        public WheelFrictionCurve sidewaysFriction { get; set; }
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; }
        /// <summary>Grounded unless the host says otherwise.</summary>
        public bool isGrounded { get; set; } = true;
    }

    public class Collision
    {
        /// <summary>The stand-in's own constructor: the host reports a contact with this collider.</summary>
        public Collision(Collider collider) { this.collider = collider; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;
        internal Vector3 hitPoint;
        public Transform transform => hitCollider == null ? null : hitCollider.transform;
        public Vector3 point => hitPoint;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) =>
            Cast(ray.origin, ray.direction, distance, out hitInfo);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Cast(origin, direction, float.PositiveInfinity, out hitInfo);

        // The nearest box of an enabled collider on an active object that the ray meets within distance.
        private static bool Cast(Vector3 origin, Vector3 direction, float distance, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = distance;
            direction = direction.normalized;
            foreach (GameObject go in World.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.isEnabled || c.destroyed) continue;
                    Transform t = col.transform;
                    Vector3 o = t.InverseTransformPoint(origin);
                    Vector3 d = t.InverseTransformPoint(origin + direction) - o;
                    Bounds box = col.LocalBox;
                    // Every collider is tested as a box here: a BoxCollider by its center and
                    // size, any other kind by a unit box. Unity tests each collider's real shape.
                    if (!Slab(o, d, box.center - box.size * 0.5f, box.center + box.size * 0.5f, out float k)) continue;
                    Vector3 point = t.TransformPoint(o + d * k);
                    float dist = (point - origin).magnitude;
                    if (dist > best) continue;
                    best = dist;
                    hitInfo = new RaycastHit { hitCollider = col, hitPoint = point };
                }
            }
            return hitInfo.hitCollider != null;
        }

        private static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float enter)
        {
            float near = 0f, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) { enter = 0f; return false; }
                    continue;
                }
                float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            enter = near;
            return near <= far && near > 0f; // a ray that starts inside a box does not hit it
        }

        // The fixed step: every body moves by its velocity. No gravity, drag or contacts.
        internal static void Step(float dt)
        {
            foreach (GameObject go in World.objects.ToArray())
                foreach (Component c in go.components)
                    if (c is Rigidbody body && !body.destroyed)
                        body.transform.position = body.transform.position + body.velocity * dt;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>
        /// The velocity changes at once by force times the current deltaTime over mass. Unity
        /// stores the force and applies it in the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * (Time.deltaTime / mass);

        /// <summary>
        /// The position is ignored, so no torque results, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A clip of samples / frequency seconds; nothing is played.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { objectName = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        private double startTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;

        /// <summary>
        /// The end time ignores pitch, which in Unity changes how fast the clip plays.
        /// </summary>
        public bool isPlaying =>
            playing && clip != null && (loop || AudioSettings.dspTime < startTime + clip.length);

        public void Play() => PlayScheduled(AudioSettings.dspTime);

        public void PlayScheduled(double time)
        {
            playing = true;
            startTime = time;
        }

        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored. Unity accepts only parameters that the controller defines and warns
        /// on others.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AnimationState
    {
        public float time { get; set; }
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// An unknown name creates a new state, so Play always returns true. Unity gives null and
        /// false for a clip the Animation does not hold.
        /// </summary>
        public AnimationState this[string name] =>
            states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

        // Play leaves the state's time as it is: a script scrubs a state by setting its time.
        public bool Play(string animation) => this[animation] != null;
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public Texture mainTexture { get; set; }

        /// <summary>
        /// The property name is ignored and the main color is set, unlike Unity.
        /// </summary>
        public void SetColor(string propertyName, Color color) => this.color = color;

        internal Material Copy() => new Material { objectName = name, color = color, mainTexture = mainTexture };
    }

    public class Renderer : Component
    {
        private Material[] own = { new Material() };
        internal bool isEnabled = true;

        public bool enabled { get => isEnabled; set => isEnabled = value; }
        public Material material { get => own[0]; set => own[0] = value; }
        public Material[] materials => own;
        /// <summary>
        /// The size comes from the local scale alone, ignoring the mesh, rotation and parent scale
        /// that Unity's world bounds follow.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.localScale, Vector3.one));

        internal void CopyMaterials(Renderer from) => own = Array.ConvertAll(from.own, m => m?.Copy());
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        private readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public float GetBlendShapeWeight(int index) => weights.TryGetValue(index, out float w) ? w : 0f;

        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        /// <summary>A perspective ray (field of view 60, the screen's aspect) through a screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Sin(30f * Mathf.Deg2Rad) / (float)Math.Cos(30f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
            return new Ray(transform.position, transform.TransformDirection(local));
        }
    }
}
