// Stand-in for Unity's rendering types (Renderer, Material, TextMesh, Texture2D, Sprite, RenderTexture, WebCamTexture, Graphics, GL): state only, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Material : Object
    {
        Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetTexture(string name, Texture value)
        {
            mTextures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture t;
            return mTextures.TryGetValue(name, out t) ? t : null;
        }
    }

    public class Renderer : Component
    {
        Material mMaterial;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return mMaterial ?? (mMaterial = new Material()); }
            set { mMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;
    }

    public class Texture2D : Texture
    {
        Color[] mPixels;
        int mWidth;
        int mHeight;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }
        public override int width { get { return mWidth; } set { } }
        public override int height { get { return mHeight; } set { } }

        void Resize(int w, int h)
        {
            mWidth = Math.Max(w, 0);
            mHeight = Math.Max(h, 0);
            mPixels = new Color[mWidth * mHeight];
            Array.Fill(mPixels, Color.white);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < mWidth && y < mHeight)
            {
                mPixels[y * mWidth + x] = color;
            }
        }

        public Color GetPixel(int x, int y)
        {
            if (mPixels.Length == 0)
            {
                return Color.white;
            }
            x = Math.Clamp(x, 0, mWidth - 1);
            y = Math.Clamp(y, 0, mHeight - 1);
            return mPixels[y * mWidth + x];
        }

        /// <summary>
        /// Apply does nothing in this stub, where pixels are only kept in memory; in Unity it
        /// uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[12] != (byte)'I' || data[15] != (byte)'R')
            {
                return false;
            }
            // Unlike Unity, which decodes the PNG or JPG pixels, this stub only checks a PNG
            // header and takes its width and height. The texture therefore keeps the default white
            // pixels at the new size.
            Resize(BigEndian(data, 16), BigEndian(data, 20));
            return true;
        }

        static int BigEndian(byte[] b, int i)
        {
            return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
        }

        public static Texture2D FromPng(string name, byte[] png)
        {
            Texture2D t = new Texture2D(2, 2);
            if (!t.LoadImage(png))
            {
                return null;
            }
            t.name = name;
            return t;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite FromTexture(Texture2D t)
        {
            Sprite s = new Sprite();
            s.texture = t;
            s.rect = new Rect(0, 0, t.width, t.height);
            s.name = t.name;
            return s;
        }
    }

    public class RenderTexture : Texture
    {
        bool mCreated;

        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public bool IsCreated()
        {
            return mCreated;
        }

        public bool Create()
        {
            mCreated = true;
            return true;
        }

        public static void Reset()
        {
            active = null;
        }
    }

    public struct WebCamDevice
    {
        public WebCamDevice(string name, bool isFrontFacing)
        {
            this.name = name;
            this.isFrontFacing = isFrontFacing;
        }

        public string name { get; private set; }
        public bool isFrontFacing { get; private set; }
    }

    public class WebCamTexture : Texture
    {
        static WebCamDevice[] sDevices;

        public static WebCamDevice[] devices { get { return (WebCamDevice[])(sDevices ?? DefaultDevices()).Clone(); } }

        static WebCamDevice[] DefaultDevices()
        {
            return new WebCamDevice[] { new WebCamDevice("Camera 0", false) };
        }

        public static void SetDevices(params WebCamDevice[] list)
        {
            sDevices = list ?? new WebCamDevice[0];
        }

        public static void Reset()
        {
            sDevices = null;
        }

        public string deviceName;
        public int requestedWidth;
        public int requestedHeight;

        public bool isPlaying { get; private set; }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            this.requestedWidth = requestedWidth;
            this.requestedHeight = requestedHeight;
            width = 16;
            height = 16;
        }

        public void Play()
        {
            width = requestedWidth > 0 ? requestedWidth : 640;
            height = requestedHeight > 0 ? requestedHeight : 480;
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class Graphics
    {
        public static void SetRenderTarget(RenderTexture rt)
        {
            RenderTexture.active = rt;
        }
    }

    public static class GL
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate void PluginEvent(int eventId);

        /// <summary>
        /// Does nothing in this stub; in Unity it clears the active render target.
        /// </summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f)
        {
        }

        public static void IssuePluginEvent(IntPtr callback, int eventID)
        {
            // Unity queues the event for its render thread; this stub calls the function at once
            // on the calling thread, and a zero pointer is skipped.
            if (callback != IntPtr.Zero)
            {
                Marshal.GetDelegateForFunctionPointer<PluginEvent>(callback)(eventID);
            }
        }
    }
}
