// Stand-in for the Unity engine: cameras, renderers, effects and sound, plain: nothing is drawn or
// heard, but every setting is kept for the game and the host to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 2000;
        Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            renderQueue = source.renderQueue;
            textureScales = new Dictionary<string, Vector2>(source.textureScales);
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        public void SetTextureScale(string propertyName, Vector2 scale) { textureScales[propertyName] = scale; }

        public Vector2 GetTextureScale(string propertyName)
        {
            Vector2 scale;
            return textureScales.TryGetValue(propertyName, out scale) ? scale : Vector2.one;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool isPartOfStaticBatch;
        public Material[] sharedMaterials = { new Material() };
        [System.NonSerialized]
        bool ownMaterials;

        /// <summary>
        /// As in Unity, reading the materials gives this renderer its own copies first.
        /// </summary>
        public Material[] materials
        {
            get
            {
                if (!ownMaterials)
                {
                    sharedMaterials = sharedMaterials.Select(m => new Material(m)).ToArray();
                    ownMaterials = true;
                }
                return sharedMaterials;
            }
        }

        public Material material
        {
            get { return materials[0]; }
            set { materials[0] = value; }
        }

        /// <summary>
        /// In Unity the bounds come from the mesh; here they are a box at the object's position,
        /// sized by its absolute lossy scale.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// The enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return EngineHost.Objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        /// <summary>
        /// A screen point in pixels, z being the distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Projector : Behaviour
    {
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Light : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public bool isPlaying;

        /// <summary>
        /// In Unity, Play and Stop also reach the systems in child objects by default; here they
        /// change only this system's own flag.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        /// <summary>
        /// Removes the live particles; a plain system has none to remove.
        /// </summary>
        public void Clear() { }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Unity merges the child meshes into one batch; this stub only flags each renderer below
        /// the root as batched and leaves the meshes as they are.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot)
        {
            foreach (Renderer r in staticBatchRoot.GetComponentsInChildren<Renderer>())
            {
                r.isPartOfStaticBatch = true;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying;
        [System.NonSerialized]
        internal bool awoken;

        /// <summary>
        /// The delay is in samples at 44.1 kHz, as in Unity.
        /// </summary>
        public void Play(ulong delay = 0) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
