// Stand-in for DirectShowLib (DirectShow's COM interfaces for .NET), which no package registry
// reachable here serves and Mono has no COM for. It is one plain camera whose picture is the image
// file named by the environment variable FILETRANSFER_CAMERA_IMAGE: with no such file there is no
// camera. Only the members FileTransfer calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DirectShowLib
{
    public enum OABool { False = 0, True = -1 }

    public static class FilterCategory { public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86"); }

    public class DsDevice
    {
        public string Name { get; private set; }
        public string Path { get; private set; }

        /// <summary>The stand-in camera, when its picture file exists.</summary>
        public static DsDevice[] GetDevicesOfCat(Guid category)
        {
            string file = Environment.GetEnvironmentVariable("FILETRANSFER_CAMERA_IMAGE");
            if (category != FilterCategory.VideoInputDevice || string.IsNullOrEmpty(file) || !File.Exists(file))
                return new DsDevice[0];
            return new[] { new DsDevice { Name = "Camera", Path = file } };
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public class BitmapInfoHeader
    {
        public int Size;
        public int Width;
        public int Height;
        public short Planes;
        public short BitCount;
        public int Compression;
        public int ImageSize;
        public int XPelsPerMeter;
        public int YPelsPerMeter;
        public int ClrUsed;
        public int ClrImportant;
    }

    public interface IBaseFilter { }
    public interface IGraphBuilder { int AddSourceFilterForMoniker(DsDevice device, out IBaseFilter filter); }
    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IGraphBuilder graph);
        int RenderStream(IBaseFilter source);
    }
    public interface IMediaControl
    {
        int Run();
        int Pause();
        int StopWhenReady();
    }
    public interface IVideoWindow
    {
        int put_Owner(IntPtr owner);
        int put_Visible(OABool visible);
    }
    public interface IBasicVideo { int GetCurrentImage(ref int bufferSize, IntPtr dibImage); }

    /// <summary>The capture graph: while it runs, the current frame is the camera's picture.</summary>
    public class FilterGraph : IGraphBuilder, IMediaControl, IVideoWindow, IBasicVideo
    {
        private class Source : IBaseFilter { public string Path; }
        private Source source;
        private Bitmap frame;
        private Control owner;
        private bool visible;

        public int AddSourceFilterForMoniker(DsDevice device, out IBaseFilter filter)
        {
            source = new Source { Path = device.Path };
            filter = source;
            return 0;
        }

        internal void Render(IBaseFilter filter) { if (filter != source) throw new ArgumentException(); }

        public int Run()
        {
            using (Image image = Image.FromFile(source.Path))
                frame = new Bitmap(image);
            ShowPreview();
            return 0;
        }

        /// <summary>
        /// In this stub, Pause only reports success and leaves the frame as it is. DirectShow
        /// instead moves the graph into its paused state.
        /// </summary>
        public int Pause() { return 0; }
        public int StopWhenReady() { frame = null; return 0; }

        /// <summary>
        /// In this stub, the owner and visibility calls show the frame as the owner control's
        /// zoomed background image. DirectShow instead makes its own video window a child of the
        /// given window and shows or hides that window.
        /// </summary>
        public int put_Owner(IntPtr handle) { owner = Control.FromHandle(handle); ShowPreview(); return 0; }
        public int put_Visible(OABool value) { visible = value == OABool.True; ShowPreview(); return 0; }

        private void ShowPreview()
        {
            if (owner == null) return;
            owner.BackgroundImageLayout = ImageLayout.Zoom;
            owner.BackgroundImage = visible ? frame : null;
        }

        /// <summary>A null buffer asks for the size; otherwise the header and the bottom-up 32-bit pixels are copied.</summary>
        public int GetCurrentImage(ref int bufferSize, IntPtr dibImage)
        {
            // With no frame, this stub throws. DirectShow's method reports a failure through its
            // returned code instead.
            if (frame == null) throw new InvalidOperationException("The graph is not running.");
            int header = Marshal.SizeOf(typeof(BitmapInfoHeader));
            int stride = frame.Width * 4;
            if (dibImage == IntPtr.Zero) { bufferSize = header + stride * frame.Height; return 0; }
            Marshal.StructureToPtr(new BitmapInfoHeader { Size = header, Width = frame.Width, Height = frame.Height, Planes = 1, BitCount = 32, ImageSize = stride * frame.Height }, dibImage, false);
            BitmapData data = frame.LockBits(new Rectangle(0, 0, frame.Width, frame.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
            byte[] row = new byte[stride];
            for (int y = 0; y < frame.Height; y++)
            {
                Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, stride);
                Marshal.Copy(row, 0, dibImage + header + (frame.Height - 1 - y) * stride, stride);
            }
            frame.UnlockBits(data);
            return 0;
        }
    }

    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        private FilterGraph graph;
        public int SetFiltergraph(IGraphBuilder graph) { this.graph = (FilterGraph)graph; return 0; }
        public int RenderStream(IBaseFilter source) { graph.Render(source); return 0; }
    }
}
