// Stand-in for Managed DirectX 1.1 Direct3D: a small System.Drawing renderer, not a rebuilt Direct3D.
// The device keeps a back buffer (a Bitmap the size of the render window's client area): Clear fills
// it, DrawUserPrimitives draws a textured quad, Font.DrawText draws text (text given a Sprite is held
// until Sprite.End, so it lands above that frame's quads), Line.Draw draws a polyline, and Present
// copies the back buffer onto the window. Everything else the game calls succeeds and does nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum ClearFlags { Target = 1 }
    public enum SpriteFlags { None = 0, AlphaBlend = 16 }
    [Flags] public enum DrawTextFormat { WordBreak = 0x10, ExpandTabs = 0x40, NoClip = 0x100 }
    public enum RenderStates { SourceBlend = 19, DestinationBlend = 20, AlphaBlendEnable = 27 }
    public enum Blend { One = 2, SourceAlpha = 5, InvSourceAlpha = 6 }
    public enum SamplerStageStates { MagFilter = 5, MinFilter = 6, MipFilter = 7 }
    public enum TextureFilter { None = 0, Point = 1 }
    public enum PrimitiveType { PointList = 1, TriangleStrip = 5 }
    public enum TransformType { World = 256 }
    [Flags] public enum LockFlags { NoOverwrite = 0x1000, Discard = 0x2000 }
    [Flags] public enum Usage { None = 0, WriteOnly = 0x8, Points = 0x40, Dynamic = 0x200 }
    public enum Pool { Default = 0, Managed = 1 }
    public enum Format { Unknown = 0, A8R8G8B8 = 21, X8R8G8B8 = 22, A8B8G8R8 = 32 }
    public enum Filter { None = 1 }
    public enum DeviceType { Hardware = 1 }
    [Flags] public enum CreateFlags { PureDevice = 0x10, SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }
    public enum SwapEffect { Discard = 1 }
    [Flags] public enum VertexFormats { None = 0, Position = 0x2, Transformed = 0x4, Diffuse = 0x40, Texture1 = 0x100 }

    public class PresentParameters
    {
        public bool Windowed { get; set; }
        public SwapEffect SwapEffect { get; set; }
        public Format BackBufferFormat { get; set; }
    }

    public static class Manager
    {
        private static readonly AdapterListCollection adapters = new AdapterListCollection();

        public static AdapterListCollection Adapters { get { return adapters; } }

        /// <summary>Reports no hardware T&amp;L and no pure device, so the game picks software vertex processing.</summary>
        public static Caps GetDeviceCaps(int adapter, DeviceType deviceType) { return new Caps(); }
    }

    public class AdapterListCollection
    {
        private readonly AdapterInformation defaultAdapter = new AdapterInformation();

        internal AdapterListCollection() { }

        public AdapterInformation Default { get { return defaultAdapter; } }
    }

    public class AdapterInformation
    {
        internal AdapterInformation() { }

        public int Adapter { get { return 0; } }
        public AdapterDetails Information { get { return new AdapterDetails(); } }
        public DisplayMode CurrentDisplayMode { get { return new DisplayMode(); } }
    }

    public struct AdapterDetails
    {
        public string Description { get { return "Stand-in renderer (System.Drawing)"; } }
        public string DriverName { get { return "ManagedDirectX stand-in"; } }
        public Version DriverVersion { get { return new Version(1, 1); } }
    }

    public struct DisplayMode
    {
        public Format Format { get { return Format.X8R8G8B8; } }
    }

    public struct Caps
    {
        public DeviceCaps DeviceCaps { get { return new DeviceCaps(); } }
    }

    public struct DeviceCaps
    {
        public bool SupportsHardwareTransformAndLight { get { return false; } }
        public bool SupportsPureDevice { get { return false; } }
    }

    /// <summary>
    /// These properties only hold the value set, and the device never reads them. Setting
    /// AlphaBlendEnable here does not switch blending for DrawUserPrimitives, unlike the real
    /// manager, whose properties set the device state; only SetRenderState(AlphaBlendEnable, bool)
    /// does that here.
    /// </summary>
    public class RenderStateManager
    {
        internal RenderStateManager() { }

        public bool ZBufferWriteEnable { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public bool Lighting { get; set; }
        public bool PointSpriteEnable { get; set; }
        public bool PointScaleEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
        public float PointSize { get; set; }
        public float PointScaleA { get; set; }
        public float PointScaleB { get; set; }
        public float PointScaleC { get; set; }
    }

    public class Device
    {
        private readonly Control renderWindow;
        private readonly RenderStateManager renderState = new RenderStateManager();
        private Bitmap backBuffer;
        private Graphics surface;
        private BaseTexture texture0;
        private bool alphaBlend;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters presentationParameters)
        {
            if (renderWindow == null) throw new DirectXException("A render window is required.");
            this.renderWindow = renderWindow;
        }

        /// <summary>
        /// Neither event is ever raised by this stub, while the real device raises them when it is
        /// lost and when it is reset.
        /// </summary>
        public event EventHandler DeviceLost;
        public event EventHandler DeviceReset;

        public RenderStateManager RenderState { get { return renderState; } }

        public VertexFormats VertexFormat { get; set; }

        /// <summary>The back buffer's Graphics, (re)made to the window's current client size.</summary>
        internal Graphics Surface
        {
            get
            {
                // The back buffer follows the window's client size at every use, while the real
                // device keeps the size it was created or reset with.
                Size size = new Size(1, 1);
                try { size = renderWindow.ClientSize; } catch (Exception) { }
                int width = Math.Max(1, size.Width);
                int height = Math.Max(1, size.Height);
                if (backBuffer == null || backBuffer.Width != width || backBuffer.Height != height)
                {
                    if (surface != null) surface.Dispose();
                    if (backBuffer != null) backBuffer.Dispose();
                    backBuffer = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    surface = Graphics.FromImage(backBuffer);
                    surface.InterpolationMode = InterpolationMode.NearestNeighbor;
                    surface.PixelOffsetMode = PixelOffsetMode.Half;
                }
                return surface;
            }
        }

        /// <summary>
        /// Fills the whole back buffer with the colour whatever the flags, depth and stencil say,
        /// while the real Clear touches only the buffers the flags name.
        /// </summary>
        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
            Surface.Clear(color);
        }

        public void BeginScene() { }

        public void EndScene() { }

        /// <summary>Copies the back buffer onto the render window; drawing errors are ignored.</summary>
        public void Present()
        {
            if (backBuffer == null) return;
            try
            {
                if (renderWindow.IsDisposed || !renderWindow.IsHandleCreated) return;
                using (Graphics g = renderWindow.CreateGraphics())
                {
                    g.DrawImage(backBuffer, 0, 0, backBuffer.Width, backBuffer.Height);
                }
            }
            catch (Exception)
            {
            }
        }

        public void SetTexture(int stage, BaseTexture texture)
        {
            if (stage == 0) texture0 = texture;
        }

        public void SetRenderState(RenderStates state, bool value)
        {
            if (state == RenderStates.AlphaBlendEnable) alphaBlend = value;
        }

        /// <summary>
        /// Blend factors are dropped. When alpha blending is on, a quad is always drawn source-over
        /// whatever SourceBlend and DestinationBlend say, while the real device applies the factors
        /// given.
        /// </summary>
        public void SetRenderState(RenderStates state, int value) { }

        /// <summary>
        /// Sampler states are dropped and textures are always scaled nearest-neighbour, while the
        /// real device uses the filters set.
        /// </summary>
        public void SetSamplerState(int stage, SamplerStageStates state, int value) { }

        /// <summary>
        /// Draws a quad of four TransformedColoredTextured vertices (top-left, top-right, bottom-left,
        /// bottom-right): the bound texture's source rectangle (Tu/Tv times the texture size) onto the
        /// rectangle from vertex 0 to vertex 3. Anything else is ignored.
        /// </summary>
        public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
        {
            CustomVertex.TransformedColoredTextured[] v = vertexStreamZeroData as CustomVertex.TransformedColoredTextured[];
            Texture texture = texture0 as Texture;
            if (v == null || v.Length < 4 || texture == null) return;
            Bitmap image = texture.Image;
            Rectangle source = Rectangle.FromLTRB(
                Round(v[0].Tu * image.Width), Round(v[0].Tv * image.Height),
                Round(v[3].Tu * image.Width), Round(v[3].Tv * image.Height));
            Rectangle target = Rectangle.FromLTRB(
                Round(v[0].X + 0.5f), Round(v[0].Y + 0.5f), Round(v[3].X + 0.5f), Round(v[3].Y + 0.5f));
            if (source.Width <= 0 || source.Height <= 0 || target.Width <= 0 || target.Height <= 0) return;
            Graphics g = Surface;
            g.CompositingMode = alphaBlend ? CompositingMode.SourceOver : CompositingMode.SourceCopy;
            g.DrawImage(image, target, source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel);
            g.CompositingMode = CompositingMode.SourceOver;
        }

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }

        public void SetTransform(TransformType state, Matrix matrix) { }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes, int stride) { }

        private static int Round(float value)
        {
            return (int)Math.Round(value);
        }
    }

    public class BaseTexture
    {
        internal BaseTexture() { }
    }

    public class Texture : BaseTexture, IDisposable
    {
        private readonly Bitmap image;

        /// <summary>Copies the bitmap (alpha included) into the texture; the caller may dispose its bitmap.</summary>
        public Texture(Device device, Bitmap image, Usage usage, Pool pool)
        {
            if (image == null) throw new ArgumentNullException("image");
            this.image = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(this.image))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
            }
        }

        internal Bitmap Image { get { return image; } }

        public void Dispose()
        {
            image.Dispose();
        }

        /// <summary>The texture's size in texels (the same size DrawUserPrimitives samples with).</summary>
        public SurfaceDescription GetLevelDescription(int level)
        {
            return new SurfaceDescription(image.Width, image.Height);
        }
    }

    public struct SurfaceDescription
    {
        private readonly int width;
        private readonly int height;

        internal SurfaceDescription(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int Width { get { return width; } }
        public int Height { get { return height; } }
    }

    public static class TextureLoader
    {
        /// <summary>
        /// The size, format, mip and filter arguments are ignored, and the texture keeps the file's
        /// pixel size, while the real loader can scale to the size asked for.
        /// </summary>
        public static Texture FromFile(Device device, string srcFile, int width, int height, int mipLevels, Usage usage,
            Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey)
        {
            using (Bitmap image = new Bitmap(srcFile))
            {
                if (colorKey != 0) image.MakeTransparent(Color.FromArgb(colorKey));
                return new Texture(device, image, usage, pool);
            }
        }
    }

    public class VertexBuffer : IDisposable
    {
        private readonly int sizeInBytes;

        public VertexBuffer(Device device, int sizeInBytes, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            this.sizeInBytes = sizeInBytes;
        }

        /// <summary>
        /// Each Lock hands back a new stream of the locked size that no draw ever reads, so data
        /// written here is lost, while the real Lock exposes the buffer's own memory.
        /// </summary>
        public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
        {
            return new GraphicsStream(sizeToLock > 0 ? sizeToLock : sizeInBytes);
        }

        public void Unlock() { }

        public void Dispose() { }
    }

    public static class CustomVertex
    {
        public struct TransformedColoredTextured
        {
            public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse | VertexFormats.Texture1;

            public float X;
            public float Y;
            public float Z;
            public float Rhw;
            public int Color;
            public float Tu;
            public float Tv;

            public TransformedColoredTextured(float xvalue, float yvalue, float zvalue, float rhwvalue, int c, float u, float v)
            {
                X = xvalue;
                Y = yvalue;
                Z = zvalue;
                Rhw = rhwvalue;
                Color = c;
                Tu = u;
                Tv = v;
            }
        }

        public struct PositionColored
        {
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;

            /// <summary>A Vector3 position and an int colour: 16 bytes.</summary>
            public static int StrideSize { get { return 16; } }
        }
    }

    public struct ColorValue
    {
        internal float Red;
        internal float Green;
        internal float Blue;
        internal float Alpha;

        public int ToArgb()
        {
            return Color.FromArgb(ToByte(Alpha), ToByte(Red), ToByte(Green), ToByte(Blue)).ToArgb();
        }

        private static int ToByte(float value)
        {
            return (int)Math.Round(Math.Max(0f, Math.Min(1f, value)) * 255);
        }
    }

    public static class ColorOperator
    {
        public static ColorValue Lerp(ColorValue source1, ColorValue source2, float s)
        {
            ColorValue result;
            result.Red = source1.Red + (source2.Red - source1.Red) * s;
            result.Green = source1.Green + (source2.Green - source1.Green) * s;
            result.Blue = source1.Blue + (source2.Blue - source1.Blue) * s;
            result.Alpha = source1.Alpha + (source2.Alpha - source1.Alpha) * s;
            return result;
        }
    }

    /// <summary>A batch bracket: text drawn through it is held and drawn at End.</summary>
    public class Sprite
    {
        private readonly List<Action> queued = new List<Action>();
        private bool begun;

        public Sprite(Device device) { }

        public void Begin(SpriteFlags flags)
        {
            queued.Clear();
            begun = true;
        }

        public void End()
        {
            begun = false;
            foreach (Action draw in queued) draw();
            queued.Clear();
        }

        internal bool Queue(Action draw)
        {
            if (!begun) return false;
            queued.Add(draw);
            return true;
        }
    }

    public class Font
    {
        private readonly Device device;
        private readonly System.Drawing.Font font;

        public Font(Device device, System.Drawing.Font font)
        {
            this.device = device;
            this.font = font;
        }

        /// <summary>Draws the text into rect (at the sprite's End when a begun sprite is given); returns the font height.</summary>
        public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color)
        {
            if (sprite == null || !sprite.Queue(delegate { Draw(text, rect, format, color); }))
                Draw(text, rect, format, color);
            // This is always one line's height, even for wrapped text, while the real DrawText
            // returns the height of the text it drew.
            return font.Height;
        }

        private void Draw(string text, Rectangle rect, DrawTextFormat format, Color color)
        {
            if (string.IsNullOrEmpty(text)) return;
            Graphics g = device.Surface;
            using (StringFormat stringFormat = new StringFormat())
            using (SolidBrush brush = new SolidBrush(color))
            {
                if ((format & DrawTextFormat.WordBreak) == 0) stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
                if ((format & DrawTextFormat.NoClip) != 0) stringFormat.FormatFlags |= StringFormatFlags.NoClip;
                if ((format & DrawTextFormat.ExpandTabs) != 0) stringFormat.SetTabStops(0, new float[] { font.Size * 4 });
                g.DrawString(text, font, brush, rect, stringFormat);
            }
        }
    }

    public class Line
    {
        private readonly Device device;

        public Line(Device device)
        {
            this.device = device;
            Width = 1;
        }

        public float Width { get; set; }

        public void Begin() { }

        public void End() { }

        public void Draw(Microsoft.DirectX.Vector2[] vertexList, Color color)
        {
            if (vertexList == null || vertexList.Length < 2) return;
            PointF[] points = new PointF[vertexList.Length];
            for (int i = 0; i < points.Length; i++) points[i] = new PointF(vertexList[i].X, vertexList[i].Y);
            using (Pen pen = new Pen(color, Width))
            {
                device.Surface.DrawLines(pen, points);
            }
        }
    }
}
