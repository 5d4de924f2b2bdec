// Plain stand-in for Unity's cameras, renderers, materials, textures, sprites, GL and GUI: data only, nothing is drawn.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }
    public enum FilterMode { Bilinear = 1 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public bool orthographic;
        public float orthographicSize = 5f;
        public bool useOcclusionCulling = true;
        public RenderTexture targetTexture;
        /// <summary>
        /// Here a plain stored value that nothing computes; Unity derives it from the field of
        /// view, aspect and clip planes until a script sets it.
        /// </summary>
        public Matrix4x4 projectionMatrix;

        // The camera rendering now; the frame runner sets it around each camera's render messages.
        public static Camera current { get; internal set; }

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.all)
                {
                    if (go.m_Destroyed || go.tag != "MainCamera" || !go.activeInHierarchy)
                        continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled)
                        return c;
                }
                return null;
            }
        }

        // Copies the other camera's settings, its transform and its layer, as Unity does.
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView;
            rect = other.rect;
            depth = other.depth;
            cullingMask = other.cullingMask;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            useOcclusionCulling = other.useOcclusionCulling;
            targetTexture = other.targetTexture;
            projectionMatrix = other.projectionMatrix;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
            gameObject.layer = other.gameObject.layer;
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_Material;

        // Unity gives each renderer its own material on first use.
        public Material material
        {
            get
            {
                // The new material here is blank, where Unity's first use copies the renderer's
                // shared material.
                if (m_Material == null)
                    m_Material = new Material();
                return m_Material;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        internal Material()
        {
        }

        // The project sets no texture but the main one.
        public void SetTexture(string name, Texture value)
        {
            if (name == "_MainTex")
                mainTexture = value;
        }
    }

    public class Texture : Object
    {
        static int s_NextId = 1;
        int m_Id = s_NextId++;

        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;

        public int width { get; protected set; }
        public int height { get; protected set; }

        // A made-up handle, unique per texture (the native side only passes it on).
        public IntPtr GetNativeTexturePtr()
        {
            return new IntPtr(m_Id);
        }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        Color[] Pixels
        {
            get
            {
                if (m_Pixels == null)
                    m_Pixels = new Color[width * height];
                return m_Pixels;
            }
        }

        public Color[] GetPixels()
        {
            return (Color[])Pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, Pixels, Pixels.Length);
        }

        public void SetPixel(int x, int y, Color color)
        {
            // Coordinates go straight into the array here, so an x past the row edge lands in
            // another row; Unity clamps or repeats them by the wrap mode.
            Pixels[y * width + x] = color;
        }

        /// <summary>
        /// Does nothing here, where Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
        bool m_Created;

        /// <summary>
        /// The depth-buffer bits are ignored here.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public bool IsCreated()
        {
            return m_Created;
        }

        public bool Create()
        {
            m_Created = true;
            return true;
        }

        public void DiscardContents()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored here; Unity's sprite uses them.
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            return sprite;
        }
    }

    public static class GL
    {
        public static void InvalidateState()
        {
        }
    }

    // Immediate-mode GUI: OnGUI's calls only set these values; nothing is drawn.
    public static class GUI
    {
        public static int depth;
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
