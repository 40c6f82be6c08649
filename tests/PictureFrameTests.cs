/*
 * Builds a PNG whose every pixel has a colour taken from its place, frames it through
 * PictureFrame, decodes the result and checks it pixel by pixel. The framed picture must be a
 * square white canvas holding the picture, turned as asked, at a fixed offset. Because each source
 * pixel's colour is distinct, a pixel that lands in the wrong place, or turns the wrong way, fails
 * the comparison.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Metadata;
using SixLabors.ImageSharp.PixelFormats;
using Windows.Graphics.Imaging;
using Xunit;

namespace GalmeRex.Tests
{
    public class PictureFrameTests
    {
        static readonly Rgb24 white = new Rgb24(255, 255, 255);

        // Each pixel of the test picture has its own colour, taken from its place.
        static Rgb24 Colour(int x, int y)
        {
            // Blue 7 keeps every picture pixel off pure white, so a white pixel inside the picture
            // can't pass. Red and green stay distinct only below 32, since x * 8 is cast to a
            // byte, and the test pictures stay within that.
            return new Rgb24((byte)(x * 8), (byte)(y * 8), 7);
        }

        static PictureFrame MakePictureFrame(int width, int height)
        {
            Image<Rgb24> picture = new Image<Rgb24>(width, height);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    picture[x, y] = Colour(x, y);
                }
            }
            // 300 dpi is stored so the tall-picture test can check that the resolution reaches the
            // TIFF.
            picture.Metadata.ResolutionUnits = PixelResolutionUnit.PixelsPerInch;
            picture.Metadata.HorizontalResolution = picture.Metadata.VerticalResolution = 300;
            MemoryStream png = new MemoryStream();
            picture.SaveAsPng(png);
            return new PictureFrame(png.AsRandomAccessStream());
        }

        static async Task<Image<Rgb24>> Frame(PictureFrame pictureFrame, BitmapRotation rotation)
        {
            // The result must decode as TIFF; loading as Rgb24 compares colour only.
            Image<Rgb24> framed = Image.Load<Rgb24>((await pictureFrame.getPictureWithFrame(rotation)).AsStream(), out IImageFormat format);
            Assert.Equal("TIFF", format.Name);
            return framed;
        }

        // The canvas is white but for the turned picture, whose pixel x, y is expected(x, y).
        static void AssertFramed(Image<Rgb24> framed, int side, int offsetX, int offsetY, int width, int height,
            Func<int, int, Rgb24> expected)
        {
            Assert.Equal(side, framed.Width);
            Assert.Equal(side, framed.Height);
            for (int y = 0; y < side; y++)
            {
                for (int x = 0; x < side; x++)
                {
                    // Pixels from offsetX up to offsetX + width, and from offsetY up to offsetY +
                    // height, belong to the picture; everything else must be white.
                    bool inside = x >= offsetX && x < offsetX + width && y >= offsetY && y < offsetY + height;
                    Assert.Equal(inside ? expected(x - offsetX, y - offsetY) : white, framed[x, y]);
                }
            }
        }

        [Fact]
        public async Task QuarterTurnedPictureSitsInTheMiddleOfAWhiteSquare()
        {
            // 3 x 5 turns into 5 x 3, so the side is max(10, 3) and the offsets are 2 and 3.
            Image<Rgb24> framed = await Frame(MakePictureFrame(3, 5), BitmapRotation.Clockwise90Degrees);
            // A clockwise quarter turn of a 3 x 5 picture takes turned pixel x, y from original y,
            // 4 - x; for example, turned 0, 0 is original 0, 4, the bottom-left corner. The
            // offsets are (10 - 5) / 2 = 2 and (10 - 3) / 2 = 3, rounded down.
            AssertFramed(framed, 10, 2, 3, 5, 3, (x, y) => Colour(y, 4 - x));
        }

        [Fact]
        public async Task TallPictureGetsTheSixFifthsCanvasUnturnedAtItsDpiOnEveryCall()
        {
            // 10 x 30 gives max(20, 36), so the offsets are 13 and 3.
            PictureFrame pictureFrame = MakePictureFrame(10, 30);
            Image<Rgb24> framed = await Frame(pictureFrame, BitmapRotation.None);
            AssertFramed(framed, 36, 13, 3, 10, 30, Colour);
            // The 300 dpi set on the source must come through unchanged.
            Assert.Equal(300, framed.Metadata.HorizontalResolution);
            Assert.Equal(300, framed.Metadata.VerticalResolution);
            // A second call on the same PictureFrame must give the same canvas, so framing must
            // not use up the source picture.
            AssertFramed(await Frame(pictureFrame, BitmapRotation.None), 36, 13, 3, 10, 30, Colour);
        }
    }
}
