// Stand-in for UnityEngine's assets and renderers. Nothing is drawn: a Sprite, Texture2D, AudioClip or Material is a
// named blank placeholder that keeps the values set on it; renderers, cameras and canvases keep their state, and a
// Camera maps world points to screen points and back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height;
            pixels = new Color[width * height];
        }
        /// <summary>Copies a block of the screen; with no renderer the screen is blank, so the pixels turn clear.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && y + destY < height; y++)
                for (int x = 0; x < (int)source.width && x + destX < width; x++) pixels[(y + destY) * width + x + destX] = Color.clear;
        }
        public void Apply() { }
        /// <summary>Encodes the pixels as an uncompressed PNG.</summary>
        public byte[] EncodeToPNG() => Png.Encode(width, height, pixels);
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
        /// <summary>A blank placeholder sprite of the given size in pixels.</summary>
        public static Sprite Blank(string name, int width = 100, int height = 100) =>
            new Sprite { name = name, texture = new Texture2D(1, 1) { name = name }, rect = new Rect(0, 0, width, height), pivot = new Vector2(0.5f, 0.5f) };
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            // IDs are numbered 1, 2, 3 and so on, in the order names are first asked for.
            // Animator.StringToHash and SortingLayer.NameToID share this table through name
            // prefixes, whereas Unity's StringToHash is a fixed hash of the name.
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
        /// <summary>
        /// Always returns a new shader with the name asked for; Unity returns null when no shader
        /// has that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<int, object> properties = new Dictionary<int, object>();
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; foreach (var p in source.properties) properties[p.Key] = p.Value; name = source.name; }
        public void SetFloat(int id, float value) => properties[id] = value;
        public void SetInt(int id, int value) => properties[id] = (float)value;
        public void SetColor(int id, Color value) => properties[id] = value;
        public void SetVector(int id, Vector4 value) => properties[id] = value;
        public void SetTexture(int id, Texture value) => properties[id] = value;
    }

    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

    public class Renderer : Component
    {
        [NonSerialized] private Material materialValue;
        public Material sharedMaterial { get; set; }
        /// <summary>
        /// The renderer's own copy of its shared material, made on first use (and again after the shared material
        /// changes), which then becomes the shared one, as in Unity; setting it sets the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (materialValue == null || materialValue != sharedMaterial)
                    sharedMaterial = materialValue = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
                return materialValue;
            }
            set { sharedMaterial = value; materialValue = null; }
        }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public SpriteMaskInteraction maskInteraction { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }


    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { foreach (Camera c in FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera")) return c; return null; }
        }
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        /// <summary>
        /// Always the screen's ratio, with targetTexture ignored; Unity uses the render target's
        /// size and lets aspect be set.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;
        public void Render() { }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            // Camera rotation and perspective are ignored. With orthographicSize 5 on a 1920x1080
            // screen, unit is 108 pixels, so a point one unit right of the camera lands at x = 960
            // + 108 = 1068.
            Vector3 d = world - transform.position;
            float unit = Screen.height / (2f * orthographicSize);
            return new Vector3(Screen.width / 2f + d.x * unit, Screen.height / 2f + d.y * unit, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unit = Screen.height / (2f * orthographicSize);
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x - Screen.width / 2f) / unit, p.y + (screen.y - Screen.height / 2f) / unit, p.z + screen.z);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public bool overrideSorting { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public struct SortingLayer
    {
        public static int NameToID(string name) => Shader.PropertyToID("SortingLayer/" + name);
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
}
