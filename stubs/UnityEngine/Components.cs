// Stand-in for the Unity 4 engine (UnityEngine): the built-in components the scripts use (physics
// over box colliders, rigidbodies, camera rays, animation, audio, lights, renderers and
// materials, particle emitters) and the assets (textures, clips, fonts, Resources.Load). Nothing
// is rendered or heard; each component keeps its state so a run can read it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class Texture : Object
    {
        public int width = 128, height = 128;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Font : Object { }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        /// <summary>The game's art is not here: each path gives a blank placeholder texture.</summary>
        public static Object Load(string path)
        {
            // Unity returns null for a path with no asset in a Resources folder; this stub never
            // does.
            if (!loaded.TryGetValue(path, out Object asset)) loaded[path] = asset = new Texture2D(128, 128) { name = path };
            return asset;
        }
        /// <summary>
        /// The type is ignored here, so any path gives a Texture2D even when another type is asked
        /// for, while Unity returns null unless the asset is of that type.
        /// </summary>
        public static Object Load(string path, Type type) { return Load(path); }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
        }
        public bool Intersects(Bounds b)
        {
            for (int i = 0; i < 3; i++) if (min[i] > b.max[i] || b.min[i] > max[i]) return false;
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; }
        }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Unity's bounds enclose the box after the object's rotation and scale; this stub uses
        /// size unscaled and unrotated, rotating only center.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.position + transform.rotation * center, size); } }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f;
        /// <summary>Set by Move; a run may also set it.</summary>
        public Vector3 velocity;
        public bool isGrounded = true;
        public override Bounds bounds { get { return new Bounds(transform.position, new Vector3(radius * 2, height, radius * 2)); } }
        /// <summary>
        /// Unlike Unity, Move does not collide, slide or update isGrounded, and it returns no
        /// CollisionFlags: the object simply moves by motion.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            velocity = Time.deltaTime > 0 ? motion * (1f / Time.deltaTime) : Vector3.zero;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public override string ToString() { return "Collision with " + collider.name; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f;
        public bool isKinematic;
        [NonSerialized] internal readonly HashSet<Collider> touching = new HashSet<Collider>();

        public void AddForce(Vector3 force) { if (!isKinematic) velocity = velocity + force * (Physics.fixedDeltaTime / mass); }
        /// <summary>
        /// position is ignored, so no torque is applied, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            float distance = Vector3.Distance(ClosestPointOnBounds(explosionPosition), explosionPosition);
            if (distance > explosionRadius) return;
            AddForce((transform.position - from).normalized * (explosionForce * (1f - distance / explosionRadius)));
        }
        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Collider c = collider;
            return c ? c.ClosestPointOnBounds(position) : transform.position;
        }
    }

    public static class Physics
    {
        public const float fixedDeltaTime = 0.02f;

        static IEnumerable<Collider> Colliders()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default(RaycastHit);
            direction = direction.normalized;
            float best = distance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if (c.isTrigger) continue;
                // Every collider is tested as its axis-aligned bounds, so a rotated box or a
                // character controller is hit as a box, while Unity uses each collider's real
                // shape.
                Bounds b = c.bounds;
                float near = 0f, far = float.PositiveInfinity; int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(direction[i]) < 1e-7f) { miss = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
                    float t1 = (b.min[i] - origin[i]) / direction[i], t2 = (b.max[i] - origin[i]) / direction[i];
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > near) { near = t1; axis = i; }
                    far = Math.Min(far, t2);
                    miss = near > far;
                }
                // Like Unity, a ray starting inside a collider does not hit it (axis < 0).
                if (miss || axis < 0 || near > best) continue;
                Vector3 normal = Vector3.zero;
                if (axis >= 0) normal[axis] = -Math.Sign(direction[axis]);
                best = near; found = true;
                hitInfo = new RaycastHit { point = origin + direction * near, normal = normal, distance = near, collider = c };
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
        }

        /// <summary>Moves the rigidbodies by their velocity and sends OnCollisionEnter when two colliders start to touch.</summary>
        internal static void Step(float dt)
        {
            Collider[] all = Colliders().Where(c => !c.isTrigger).ToArray();
            foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToArray())
            {
                if (body.destroyed || body.isKinematic) continue;
                // Bodies move by velocity alone, with no gravity or drag, and contacts do not push
                // them apart; Unity applies gravity by default and resolves contacts.
                body.transform.position = body.transform.position + body.velocity * dt;
                Collider mine = body.collider;
                if (!mine) continue;
                foreach (Collider other in all)
                {
                    if (other == mine || other.attachedRigidbody == body) continue;
                    bool touch = mine.bounds.Intersects(other.bounds);
                    if (!touch) { body.touching.Remove(other); continue; }
                    // Only the start of a contact sends a message; the OnCollisionStay and
                    // OnCollisionExit messages that Unity also sends never come here.
                    if (!body.touching.Add(other)) continue;
                    Vector3 point = other.bounds.ClosestPoint(mine.bounds.center);
                    Vector3 normal = (mine.bounds.center - point).normalized;
                    Send(mine, other, point, normal, body.velocity);
                    Send(other, mine, point, -normal, -body.velocity);
                }
            }
        }

        static void Send(Collider self, Collider other, Vector3 point, Vector3 normal, Vector3 velocity)
        {
            if (!self) return;
            Collision c = new Collision { collider = other, relativeVelocity = velocity, contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } } };
            self.gameObject.SendMessage("OnCollisionEnter", c, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f), aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * tan * aspect, (position.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class AnimationState
    {
        public string name;
        public float length = 1f, speed = 1f, time;
        public WrapMode wrapMode = WrapMode.Default;
    }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode = WrapMode.Default;
        [NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] List<string> queued = new List<string>();
        /// <summary>Stand-in extra: the clip playing now, or null.</summary>
        [NonSerialized] public string playing;

        /// <summary>The state of a clip; the stand-in holds a one-second clip for any name asked.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool isPlaying { get { return playing != null; } }
        /// <summary>
        /// Returns true and plays for any name, while Unity returns false and plays nothing when
        /// the clip does not exist.
        /// </summary>
        public bool Play(string name) { queued.Clear(); playing = name; this[name].time = 0; return true; }
        public void Stop() { playing = null; queued.Clear(); }
        public void CrossFade(string name) { Play(name); }
        /// <summary>
        /// Switches at once with no blend, and fadeLength is ignored.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public AnimationState CrossFadeQueued(string name) { return CrossFadeQueued(name, 0.3f, QueueMode.CompleteOthers); }
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue)
        {
            if (queue == QueueMode.PlayNow || playing == null) Play(name); else queued.Add(name);
            return this[name];
        }

        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            Animation a = (Animation)src;
            wrapMode = a.wrapMode;
            foreach (AnimationState s in a.states.Values)
                states[s.name] = new AnimationState { name = s.name, length = s.length, speed = s.speed, wrapMode = s.wrapMode };
        }

        internal static void Step(float dt)
        {
            foreach (Animation a in Engine.objects.SelectMany(o => o.components.OfType<Animation>()).ToArray())
            {
                if (a.playing == null) continue;
                AnimationState s = a[a.playing];
                s.time += dt * s.speed;
                WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : a.wrapMode;
                if (s.time < s.length || mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) continue;
                a.playing = null;
                if (a.queued.Count > 0) { a.Play(a.queued[0]); }
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake;
        [NonSerialized] float playedFor;
        /// <summary>Stand-in extra: true between Play and the clip's end.</summary>
        [NonSerialized] public bool isPlaying;
        /// <summary>Stand-in extra: every clip this source started, oldest first.</summary>
        [NonSerialized] public List<AudioClip> played = new List<AudioClip>();

        public void Play() { isPlaying = clip != null; playedFor = 0; if (clip != null) played.Add(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) played.Add(oneShot); }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { PlayOneShot(oneShot); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
            source.clip = clip;
            source.Play();
            Destroy(go, clip == null ? 0 : clip.length);
        }

        internal static void Step(float dt)
        {
            foreach (AudioSource s in Engine.objects.SelectMany(o => o.components.OfType<AudioSource>()).ToArray())
            {
                if (!s.isPlaying || s.loop) continue;
                s.playedFor += dt * Math.Abs(s.pitch);
                if (s.playedFor >= s.clip.length) s.isPlaying = false;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { foreach (var p in source.properties) properties[p.Key] = p.Value; name = source.name; }
        T Get<T>(string key, T fallback) { return properties.TryGetValue(key, out object v) ? (T)v : fallback; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string property, Texture texture) { properties[property] = texture; }
        public Texture GetTexture(string property) { return Get<Texture>(property, null); }
        public void SetFloat(string property, float value) { properties[property] = value; }
        public float GetFloat(string property) { return Get(property, 0f); }
        public void SetColor(string property, Color value) { properties[property] = value; }
        public Color GetColor(string property) { return Get(property, Color.white); }
        public void SetTextureOffset(string property, Vector2 offset) { properties[property + "_Offset"] = offset; }
        public Vector2 GetTextureOffset(string property) { return Get(property + "_Offset", Vector2.zero); }
        public void SetTextureScale(string property, Vector2 scale) { properties[property + "_Scale"] = scale; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material instance = new Material();
        public Material material { get { return instance; } set { instance = value; } }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            Renderer r = (Renderer)src;
            enabled = r.enabled;
            instance = new Material(r.instance);
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        /// <summary>Stand-in extra: how many bursts Emit was asked for.</summary>
        [NonSerialized] public int emitted;
        /// <summary>
        /// Only counts bursts; no particles are made, unlike Unity's Emit.
        /// </summary>
        public void Emit() { emitted++; }
    }
}
