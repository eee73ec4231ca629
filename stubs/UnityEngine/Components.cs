// Stand-in for the engine's built-in components and assets (UnityEngine: GUIText, GUITexture,
// Camera, Rigidbody, Collider, AudioSource, ParticleSystem, renderers, meshes, lights): they keep
// their state; GUI elements have screen rectangles, the camera projects, Physics.Raycast hits boxes.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIElement : Behaviour
    {
        internal Color colorValue = Color.white;
        /// <summary>Kept within 0..1, as the engine keeps it.</summary>
        public Color color { get => colorValue; set => colorValue = value.Clamped(); }

        /// <summary>Enabled or not, as the engine does.</summary>
        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
        public virtual Rect GetScreenRect() => default;
        internal Vector2 ScreenOrigin => new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height);
    }

    public sealed class GUIText : GUIElement
    {
        public string text = "";
        public int fontSize;
        public Vector2 pixelOffset;
        public TextAnchor anchor = TextAnchor.UpperLeft;

        /// <summary>Sized from the text (half the font size a character, the font size a line), placed by the anchor.</summary>
        public override Rect GetScreenRect()
        {
            // A fontSize of 0 is measured here as 16. In Unity, a fontSize of 0 means the size set
            // on the font itself, which need not be 16.
            float size = fontSize > 0 ? fontSize : 16;
            var lines = (text ?? "").Split('\n');
            float width = lines.Max(l => l.Length) * size * 0.5f, height = lines.Length * size;
            var at = ScreenOrigin + pixelOffset;
            int column = (int)anchor % 3, row = (int)anchor / 3;
            return new Rect(at.x - width * column / 2, at.y - height * (2 - row) / 2, width, height);
        }
    }

    public sealed class GUITexture : GUIElement
    {
        public Rect pixelInset;
        public GUITexture() { colorValue = new Color(0.5f, 0.5f, 0.5f, 0.5f); }
        public override Rect GetScreenRect() => new Rect(ScreenOrigin.x + pixelInset.x, ScreenOrigin.y + pixelInset.y, pixelInset.width, pixelInset.height);
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.Components<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.enabled);

        float Tan => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        /// <summary>Pixels, with z the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float x = local.x / (local.z * Tan * Aspect), y = local.y / (local.z * Tan);
            return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float x = (screen.x / Screen.width * 2 - 1) * screen.z * Tan * Aspect, y = (screen.y / Screen.height * 2 - 1) * screen.z * Tan;
            return transform.position + transform.rotation * new Vector3(x, y, screen.z);
        }

        public Ray ScreenPointToRay(Vector3 screen) =>
            new Ray(transform.position, ScreenToWorldPoint(new Vector3(screen.x, screen.y, 1)) - transform.position);
    }

    public enum CollisionDetectionMode { Continuous = 1 }
    public enum RigidbodyInterpolation { Extrapolate = 2 }
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionZ = 8, FreezeRotation = 112
    }
    public enum ForceMode { Impulse = 1 }

    /// <summary>Not simulated: it keeps its settings and velocity.</summary>
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyInterpolation interpolation;
        public RigidbodyConstraints constraints;

        /// <summary>An impulse, the only mode that the scripts use: the velocity changes by force / mass.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>A box the size of the object's scale, centred on it.</summary>
    public sealed class BoxCollider : Collider
    {
        internal bool Hit(Ray ray, out float distance)
        {
            Vector3 size = transform.localScale;
            for (var t = transform.parent; t != null; t = t.parent) size = Vector3.Scale(size, t.localScale);
            Vector3 min = transform.position - size / 2, max = transform.position + size / 2;
            // Because near starts at 0, a ray whose origin lies inside the box hits it at distance
            // 0. Unity's Physics.Raycast does not report colliders that contain the ray's origin.
            float near = 0, far = float.MaxValue;
            distance = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (Math.Abs(d) < 1e-7f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider on the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var box in Engine.Components<BoxCollider>())
                if (box.Hit(ray, out float d) && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = box };
                }
            return hitInfo.collider != null;
        }
    }

    public class Texture : Object { }
    public sealed class Texture2D : Texture { }

    public sealed class AudioClip : Object
    {
        public float length = 1;
    }

    public static class AudioListener
    {
        /// <summary>Pauses all audio: nothing is heard while it is set.</summary>
        public static bool pause;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        internal float playingUntil = -1;

        /// <summary>Playing until stopped, or until its clip has run (unscaled time) unless it loops.</summary>
        public bool isPlaying => playingUntil >= 0 && (loop || Engine.realTime < playingUntil);

        public void Play()
        {
            // The run time is the clip's length whatever the pitch. In Unity, a pitch of 2 plays a
            // clip in half its length, so isPlaying turns false sooner there.
            playingUntil = Engine.realTime + (clip != null ? clip.length : 0);
            if (!AudioListener.pause)
                Engine.Report("sound: " + name + (clip != null && clip.name != "" ? " (" + clip.name + ")" : ""));
        }

        public void Stop() => playingUntil = -1;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped => !isPlaying && !isPaused;
        /// <summary>Particles emitted since the last Clear: one a frame while playing.</summary>
        public int particleCount { get; internal set; }

        public void Play() { isPlaying = true; isPaused = false; }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void Clear() => particleCount = 0;
    }

    public sealed class Material : Object
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
        /// <summary>
        /// Any property name other than "_MainTex" is ignored here, whereas Unity sets the named
        /// texture property of the material's shader.
        /// </summary>
        public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") mainTextureScale = scale; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    /// <summary>The engine's cube: 24 vertices, four to a face, each face's UVs spanning 0..1.</summary>
    public sealed class Mesh : Object
    {
        /// <summary>
        /// In Unity, a Mesh made with new is empty and has no UVs; here every Mesh, new ones
        /// included, starts with these 24.
        /// </summary>
        public Vector2[] uv = Enumerable.Range(0, 24).Select(i => new Vector2(i % 2, i / 2 % 2)).ToArray();
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1;
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
