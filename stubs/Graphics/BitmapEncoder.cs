// Stands in for the Windows Runtime's Windows.Graphics.Imaging.BitmapEncoder: ImageSharp writes the
// pixels as a TIFF, the one format the program asks for, with the alpha channel left out.
using System;
using System.IO;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Tiff;
using SixLabors.ImageSharp.Metadata;
using SixLabors.ImageSharp.PixelFormats;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
    public class BitmapEncoder
    {
        /// <summary>
        /// A new value on each run, unlike Windows, whose encoder ids are fixed.
        /// </summary>
        public static readonly Guid TiffEncoderId = Guid.NewGuid();

        IRandomAccessStream stream;
        Image<Bgra32> image;

        BitmapEncoder(IRandomAccessStream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// The id is ignored and TIFF is always written.
        /// </summary>
        public static Task<BitmapEncoder> CreateAsync(Guid encoderId, IRandomAccessStream stream)
        {
            return Task.FromResult(new BitmapEncoder(stream));
        }

        public void SetPixelData(BitmapPixelFormat pixelFormat, BitmapAlphaMode alphaMode, uint width, uint height,
            double dpiX, double dpiY, byte[] pixels)
        {
            image = Image.LoadPixelData<Bgra32>(pixels, (int)width, (int)height);
            image.Metadata.ResolutionUnits = PixelResolutionUnit.PixelsPerInch;
            image.Metadata.HorizontalResolution = dpiX;
            image.Metadata.VerticalResolution = dpiY;
        }

        public Task FlushAsync()
        {
            image.SaveAsTiff(stream.AsStream(), new TiffEncoder { BitsPerPixel = TiffBitsPerPixel.Bit24 });
            return Task.CompletedTask;
        }
    }
}
