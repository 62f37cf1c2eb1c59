// Stand-in for Unity's built-in components and assets: renderers, sprites, cameras, colliders, raycasts,
// the Animator (clips with events), audio, particles, and the Android bridge as the app shell answers it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object { }
    public class AudioClip : Object { }
    /// <summary>
    /// Any name gives a shader here; Unity's Shader.Find returns null for a name it doesn't know.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

    // Nothing is drawn here, so a material's properties go nowhere.
    public class Material : Object
    {
        public Material(Shader shader) { name = shader == null ? "" : shader.name; }
        public void SetVector(string propertyName, Vector4 vector) { }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public float pixelsPerUnit = 100;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public virtual Bounds bounds { get { return new Bounds { size = transform.lossyScale }; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector3 s = transform.lossyScale;
                return new Bounds { size = new Vector3(sprite.rect.width / sprite.pixelsPerUnit * s.x, sprite.rect.height / sprite.pixelsPerUnit * s.y, 0) };
            }
        }
    }

    public class TrailRenderer : Renderer { public float time; }
    public class ParticleRenderer : Renderer { }
    public class ParticleEmitter : Component { public bool emit = true; }
    public class ParticleSystem : Component { public float emissionRate; }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            // Only the object's tag and activity count here; Unity's Camera.main also requires the
            // Camera component to be enabled.
            get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
        /// <summary>Whether the world point lies in the box (a flat box ignores z; a box scaled to nothing holds none).</summary>
        public bool Contains(Vector3 p)
        {
            if (transform.lossyScale.x == 0 || transform.lossyScale.y == 0) return false;
            Vector3 l = transform.InverseTransformPoint(p);
            return Math.Abs(l.x) <= size.x / 2 && Math.Abs(l.y) <= size.y / 2;
        }
    }
    public class BoxCollider : Collider { }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public Vector2 size = new Vector2(1, 1);
        public bool OverlapPoint(Vector2 point)
        {
            Vector3 l = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Math.Abs(l.x) <= size.x / 2 && Math.Abs(l.y) <= size.y / 2;
        }
    }
    public class BoxCollider2D : Collider2D { }

    public struct RaycastHit { public Collider collider; }

    public static class Physics
    {
        /// <summary>Hits the nearest enabled, active box collider that the ray (down the z axis) passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // Only the ray's origin is tested and its direction is ignored, unlike Unity's, which
            // casts along the direction.
            hit = new RaycastHit();
            Collider best = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>())
                .Where(c => c.enabled && c.Contains(ray.origin)).OrderBy(c => c.transform.position.z).FirstOrDefault();
            if (best == null) return false;
            hit.collider = best;
            return true;
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public object parameter;
    }

    /// <summary>An animation: its length, whether it loops, the state it goes to after, and its events.</summary>
    public class AnimationClip : Object
    {
        public float length = 1;
        public bool loop;
        public string next;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public AnimationClip Event(float time, string function, object parameter = null)
        {
            events.Add(new AnimationEvent { time = time, functionName = function, parameter = parameter });
            return this;
        }
    }

    /// <summary>Plays the clip the host gave for a trigger or state; its events reach the object's methods by SendMessage.</summary>
    public class Animator : MonoBehaviour
    {
        public float speed = 1;
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public string defaultState;
        public string state;
        float clipTime;

        public void SetTrigger(string name) { if (clips.ContainsKey(name)) PlayClip(name); }
        /// <summary>
        /// The state hash is ignored and the default state plays, unlike Unity, which plays the
        /// state with that hash.
        /// </summary>
        public void Play(int stateNameHash) { if (defaultState != null) PlayClip(defaultState); }

        void PlayClip(string name) { state = name; clipTime = 0; Fire(-1, 0); }

        // As Unity's, an animator starts again from its default state each time it is enabled or its object shown.
        void OnEnable() { if (defaultState != null) PlayClip(defaultState); }

        void Update()
        {
            AnimationClip clip;
            if (state == null || !clips.TryGetValue(state, out clip)) return;
            float before = clipTime;
            clipTime += Time.deltaTime * speed;
            Fire(before, clipTime);
            if (clipTime < clip.length) return;
            if (clip.loop) { clipTime -= clip.length; Fire(-1, clipTime); }
            else if (clip.next != null) PlayClip(clip.next);
        }

        void Fire(float after, float upTo)
        {
            string playing = state;
            AnimationClip clip;
            if (!clips.TryGetValue(playing, out clip)) return;
            foreach (AnimationEvent e in clip.events.ToList())
                if (e.time > after && e.time <= upTo && state == playing && go.activeInHierarchy)
                    go.SendMessage(e.functionName, e.parameter, SendMessageOptions.DontRequireReceiver);
        }
    }

    // No sound is heard here: playing does nothing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void Play() { }
        public void PlayOneShot(AudioClip c) { }
    }

    public class AndroidJavaObject
    {
        /// <summary>What the game asked of the app shell, each call as its method name and arguments.</summary>
        public static readonly List<string[]> calls = new List<string[]>();
        /// <summary>The shell's sound setting: on unless set off.</summary>
        public static bool sound = true;
        /// <summary>Told of each call as it is made (the host prints them).</summary>
        public static event Action<string[]> Called;

        public void Call(string methodName, params object[] args)
        {
            string[] call = new[] { methodName }.Concat(args.Select(a => a == null ? "" : a.ToString())).ToArray();
            calls.Add(call);
            Called?.Invoke(call);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            object answer = methodName == "GetSound" ? (object)sound : default(T);
            return (T)answer;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : class { return new AndroidJavaObject() as T; }
    }
}
