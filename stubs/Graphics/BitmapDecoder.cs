// Stands in for the Windows Runtime's Windows.Graphics.Imaging.BitmapDecoder: ImageSharp decodes
// the picture, and GetPixelDataAsync scales, turns and cuts it in the Windows order.
using System;
using System.IO;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Metadata;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
    public class BitmapDecoder
    {
        Image<Bgra32> image;

        BitmapDecoder(Image<Bgra32> image)
        {
            this.image = image;
        }

        public uint PixelWidth
        {
            get { return (uint)image.Width; }
        }

        public uint PixelHeight
        {
            get { return (uint)image.Height; }
        }

        public double DpiX
        {
            get { return ToDpi(image.Metadata.HorizontalResolution); }
        }

        public double DpiY
        {
            get { return ToDpi(image.Metadata.VerticalResolution); }
        }

        public static Task<BitmapDecoder> CreateAsync(IRandomAccessStream stream)
        {
            // Decodes at once and returns a finished task, where Windows returns an operation that
            // completes later.
            return Task.FromResult(new BitmapDecoder(Image.Load<Bgra32>(stream.AsStream())));
        }

        /// <summary>
        /// The pixel format, alpha mode, EXIF orientation and colour management arguments are
        /// ignored, so pixels always come out as Bgra32 with none of them applied, whereas Windows
        /// honours each.
        /// </summary>
        public Task<PixelDataProvider> GetPixelDataAsync(BitmapPixelFormat pixelFormat, BitmapAlphaMode alphaMode,
            BitmapTransform transform, ExifOrientationMode exifOrientationMode, ColorManagementMode colorManagementMode)
        {
            BitmapBounds bounds = transform.Bounds;
            using (Image<Bgra32> result = image.Clone(context => context
                .Resize((int)transform.ScaledWidth, (int)transform.ScaledHeight)
                .Rotate((RotateMode)((int)transform.Rotation * 90))
                .Crop(new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height))))
            {
                byte[] pixels = new byte[result.Width * result.Height * 4];
                result.CopyPixelDataTo(pixels);
                return Task.FromResult(new PixelDataProvider(pixels));
            }
        }

        // Files store their resolution per inch, centimetre or metre, or only as an aspect ratio.
        double ToDpi(double resolution)
        {
            switch (image.Metadata.ResolutionUnits)
            {
                case PixelResolutionUnit.PixelsPerCentimeter:
                    return Math.Round(resolution * 2.54, 2);
                case PixelResolutionUnit.PixelsPerMeter:
                    return Math.Round(resolution * 0.0254, 2);
                case PixelResolutionUnit.AspectRatio:
                    return 96;
                default:
                    return resolution;
            }
        }
    }
}
