// Stand-in for Managed DirectX 9 (Microsoft.DirectX.Direct3D): draws each frame with GDI+ into
// the control the device was made for. Render and texture states are kept, not applied. Only the
// members that testDx2 calls are here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType
    {
        Hardware
    }

    [Flags]
    public enum CreateFlags
    {
        SoftwareVertexProcessing = 1,
        HardwareVertexProcessing = 2
    }

    public enum SwapEffect
    {
        Discard
    }

    public enum PresentInterval
    {
        Immediate
    }

    public enum Cull
    {
        None
    }

    public enum TextureStageStates
    {
        AlphaOperation, AlphaArgument1, AlphaArgument2
    }

    public enum TextureOperation
    {
        Modulate
    }

    public enum TextureArgument
    {
        Current, TextureColor
    }

    [Flags]
    public enum ClearFlags
    {
        Target = 1
    }

    public enum BlendOperation
    {
        Add, RevSubtract
    }

    public enum Blend
    {
        Zero, One, SourceColor, InvSourceColor, SourceAlpha, InvSourceAlpha, InvDestinationColor
    }

    public enum PrimitiveType
    {
        TriangleFan
    }

    [Flags]
    public enum VertexFormats
    {
        Transformed = 1,
        Diffuse = 2,
        Texture1 = 4
    }

    public enum FontWeight
    {
        Normal
    }

    public enum CharacterSet
    {
        ShiftJIS
    }

    public enum Precision
    {
        Default
    }

    public enum FontQuality
    {
        AntiAliased
    }

    public enum PitchAndFamily
    {
        DefaultPitch
    }

    /// <summary>
    /// How the device presents.
    /// </summary>
    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public PresentInterval PresentationInterval;
    }

    /// <summary>
    /// Render states, kept only.
    /// </summary>
    public class RenderStates
    {
        public Cull CullMode;
        public bool Lighting;
        public bool AlphaBlendEnable;
        public BlendOperation AlphaBlendOperation;
        public Blend SourceBlend;
        public Blend DestinationBlend;
    }

    /// <summary>
    /// Vertex layouts.
    /// </summary>
    public class CustomVertex
    {
        /// <summary>
        /// A vertex in screen pixels with a colour and a texture coordinate.
        /// </summary>
        public struct TransformedColoredTextured
        {
            public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse | VertexFormats.Texture1;

            public float X, Y, Z, Rhw;
            public int Color;
            public float Tu, Tv;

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
    }

    /// <summary>
    /// A vertex buffer (a type only).
    /// </summary>
    public class VertexBuffer
    {
    }

    /// <summary>
    /// An image loaded for drawing.
    /// </summary>
    public class Texture : IDisposable
    {
        internal Bitmap image;

        public void Dispose()
        {
            image.Dispose();
        }
    }

    /// <summary>
    /// Loads textures.
    /// </summary>
    public static class TextureLoader
    {
        /// <summary>
        /// Loads the image in the file; a missing file throws.
        /// </summary>
        public static Texture FromFile(Device device, string srcFile)
        {
            Texture texture = new Texture();
            texture.image = new Bitmap(srcFile);
            return texture;
        }
    }

    /// <summary>
    /// Draws into a back buffer the size of its control and shows it there on Present.
    /// </summary>
    public class Device : IDisposable
    {
        public RenderStates RenderState = new RenderStates();
        public VertexFormats VertexFormat;

        private Control target;         //描画先
        private Bitmap frame;           //バックバッファ
        internal Graphics canvas;       //バックバッファへの描画

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters presentationParameters)
        {
            target = renderWindow;
        }

        /// <summary>
        /// Fills the frame with the colour, made opaque: a render target shows no alpha.
        /// </summary>
        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
            if (frame == null || frame.Size != target.ClientSize)
            {
                Dispose();
                frame = new Bitmap(target.ClientSize.Width, target.ClientSize.Height);
                canvas = Graphics.FromImage(frame);
            }
            canvas.Clear(Color.FromArgb(255, color));
        }

        public void BeginScene()
        {
        }

        public void EndScene()
        {
        }

        public void SetTexture(int stage, Texture texture)
        {
        }

        public void SetTextureStageState(int stage, TextureStageStates state, int value)
        {
        }

        /// <summary>
        /// Fills the polygon of the fan's vertices with the first vertex's colour.
        /// </summary>
        public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
        {
            CustomVertex.TransformedColoredTextured[] v = (CustomVertex.TransformedColoredTextured[])vertexStreamZeroData;
            PointF[] points = new PointF[primitiveCount + 2];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new PointF(v[i].X, v[i].Y);
            }
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(v[0].Color)))
            {
                canvas.FillPolygon(brush, points);
            }
        }

        /// <summary>
        /// Shows the frame on the control.
        /// </summary>
        public void Present()
        {
            using (Graphics g = target.CreateGraphics())
            {
                g.DrawImageUnscaled(frame, 0, 0);
            }
        }

        public void Dispose()
        {
            if (canvas != null)
            {
                canvas.Dispose();
                frame.Dispose();
            }
        }
    }

    /// <summary>
    /// Writes text on the device's frame.
    /// </summary>
    public class Font
    {
        private Device device;
        private System.Drawing.Font face;

        public Font(Device device, int height, int width, FontWeight weight, int miplevels, bool italic, CharacterSet charset,
            Precision outputPrecision, FontQuality quality, PitchAndFamily pitchFamily, string faceName)
        {
            this.device = device;
            face = new System.Drawing.Font(faceName, height, GraphicsUnit.Pixel);
        }

        public void DrawText(object sprite, string text, int x, int y, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                device.canvas.DrawString(text, face, brush, x, y);
            }
        }

        public void Dispose()
        {
            face.Dispose();
        }
    }
}
