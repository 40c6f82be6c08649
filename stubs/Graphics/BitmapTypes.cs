// Stands in for the Windows Runtime's Windows.Graphics.Imaging types that the program names, with
// the members it uses only.
namespace Windows.Graphics.Imaging
{
    public enum BitmapRotation
    {
        None,
        Clockwise90Degrees,
        Clockwise180Degrees,
        Clockwise270Degrees
    }

    public enum BitmapPixelFormat
    {
        /// <summary>
        /// This is 0 here, unlike Windows, where Bgra8 is 87 among several other formats.
        /// </summary>
        Bgra8
    }

    public enum BitmapAlphaMode
    {
        Ignore
    }

    public enum ExifOrientationMode
    {
        IgnoreExifOrientation
    }

    public enum ColorManagementMode
    {
        DoNotColorManage
    }

    public struct BitmapBounds
    {
        public uint X;
        public uint Y;
        public uint Width;
        public uint Height;
    }

    public class BitmapTransform
    {
        public uint ScaledWidth { get; set; }
        public uint ScaledHeight { get; set; }
        public BitmapRotation Rotation { get; set; }
        public BitmapBounds Bounds { get; set; }
    }

    public class PixelDataProvider
    {
        byte[] pixels;

        internal PixelDataProvider(byte[] pixels)
        {
            this.pixels = pixels;
        }

        public byte[] DetachPixelData()
        {
            return pixels;
        }
    }
}
