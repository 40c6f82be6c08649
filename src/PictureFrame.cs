/*
 * Decodes the image in the stored stream, turns it by the given rotation, centers it on a square
 * white canvas and encodes the result as a TIFF into a new in-memory stream. The constructor only
 * keeps the stream, and getPictureWithFrame does all the work, using the fields to carry sizes,
 * offsets and the canvas buffer between its steps.
 */
using System;
using System.Threading.Tasks;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;

namespace GalmeRex
{
    class PictureFrame
    {
        /// <summary>
        /// Each Bgra8 pixel takes one byte each for blue, green, red and alpha.
        /// </summary>
        const uint BYTES_PER_PIXEL = 4;

        IRandomAccessStream stream;
        uint actualWidth, actualHeight;
        uint extentWidth, extentHeight;
        uint offsetX, offsetY;
        byte[] imageBytes;

        public PictureFrame(IRandomAccessStream stream)
        {
            this.stream = stream;
        }

        public async Task<IRandomAccessStream> getPictureWithFrame(BitmapRotation rotation)
        {
            // Rewinds so the decoder reads from the start even if the stream was read before.
            stream.Seek(0);
            BitmapDecoder decoder = await BitmapDecoder.CreateAsync(stream);

            // Quarter turns swap the sides, so actualWidth and actualHeight hold the size after
            // rotation.
            switch (rotation)
            {
                case BitmapRotation.Clockwise90Degrees:
                case BitmapRotation.Clockwise270Degrees:
                    actualWidth = decoder.PixelHeight;
                    actualHeight = decoder.PixelWidth;
                    break;
                case BitmapRotation.Clockwise180Degrees:
                case BitmapRotation.None:
                default:
                    actualWidth = decoder.PixelWidth;
                    actualHeight = decoder.PixelHeight;
                    break;
            }
            // Extended image will have 6/5 height of the joined image
            extentWidth = extentHeight = Math.Max(actualWidth * 2, actualHeight * 6 / 5);
            // Offsets center the picture; for example, a 1000x1500 picture gives a side of
            // max(2000, 1800) = 2000, with offsetX 500 and offsetY 250.
            offsetX = (extentWidth - actualWidth) / 2;
            offsetY = (extentHeight - actualHeight) / 2;


            // Create white image (with alpha)
            imageBytes = new byte[extentWidth * extentHeight * BYTES_PER_PIXEL];
            for (int i = 0; i < imageBytes.Length; i++)
            {
                // Setting every byte to 255 gives opaque white, so everything outside the copied
                // picture stays white.
                imageBytes[i] = 255;
            }

            // Put the actual picture at the center of the white image
            BitmapBounds bounds = new BitmapBounds();
            bounds.X = 0;
            bounds.Y = 0;
            // The bounds use the rotated size because the crop is applied after rotation.
            bounds.Width = actualWidth;
            bounds.Height = actualHeight;
            BitmapTransform transform = new BitmapTransform();
            // Scaling to the decoded size keeps the pixels at their native resolution.
            transform.ScaledWidth = decoder.PixelWidth;
            transform.ScaledHeight = decoder.PixelHeight;
            transform.Rotation = rotation;
            transform.Bounds = bounds;

            PixelDataProvider pixelData = await decoder.GetPixelDataAsync(
                BitmapPixelFormat.Bgra8,
                BitmapAlphaMode.Ignore,
                transform,
                ExifOrientationMode.IgnoreExifOrientation,
                ColorManagementMode.DoNotColorManage);

            byte[] pixelDataBytes = pixelData.DetachPixelData();

            for (var y = 0; y < actualHeight; y++)
            {
                for (var x = 0; x < actualWidth; x++)
                {
                    // Rows are packed with no padding; for example, x=2, y=1 and width 10 give 2*4
                    // + 1*4*10 = 48.
                    var indexOld = x * BYTES_PER_PIXEL + y * BYTES_PER_PIXEL * actualWidth;
                    var indexNew = (x + offsetX) * BYTES_PER_PIXEL + (y + offsetY) * BYTES_PER_PIXEL * extentWidth;

                    imageBytes[indexNew + 0] = pixelDataBytes[indexOld + 0];
                    imageBytes[indexNew + 1] = pixelDataBytes[indexOld + 1];
                    imageBytes[indexNew + 2] = pixelDataBytes[indexOld + 2];
                    imageBytes[indexNew + 3] = pixelDataBytes[indexOld + 3];
                }
            }

            // Save to InMemoryRandomAccessStream
            var outStream = new InMemoryRandomAccessStream();
            BitmapEncoder encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.TiffEncoderId, outStream);
            encoder.SetPixelData(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Ignore, extentWidth, extentHeight, decoder.DpiX, decoder.DpiY, imageBytes);
            await encoder.FlushAsync();
            // Rewinds so the caller reads the TIFF from its first byte.
            outStream.Seek(0);

            return outStream;
        }
    }
}
