/*
 * Frames a picture with PictureFrame at the given rotation and saves it to the TIFF path, then
 * lists through PrintCapability each media size, under it each media type, under each type its
 * layouts, qualities and paper sources, and last the colour modes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Mivolix.Imaging;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;

namespace GalmeRex
{
    class Program
    {
        static async Task<int> Main(string[] args)
        {
            // Exits with 1 before opening any file; arguments past the fourth are ignored.
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: GalmeRex PICTURE ROTATION FRAMED.tiff PRINTER.json");
                return 1;
            }

            using (Stream picture = File.OpenRead(args[0]))
            using (Stream framed = File.Create(args[2]))
            {
                PictureFrame pictureFrame = new PictureFrame(picture.AsRandomAccessStream());
                // The rotation is parsed by name, such as Clockwise90Degrees, and a name that
                // matches none throws.
                IRandomAccessStream tiff = await pictureFrame.getPictureWithFrame(Enum.Parse<BitmapRotation>(args[1]));
                await tiff.AsStream().CopyToAsync(framed);
            }

            // The picture and framed files are already closed when the printer file is read.
            PrintCapability printCapability = new PrintCapability(new EscprComponent(args[3]));
            foreach (OptionItem size in printCapability.GetMediaSizeItems())
            {
                Console.WriteLine("{0} {1}", size.Id, size.Name);
                foreach (OptionItem type in printCapability.GetMediaTypeItems((int)size.Id))
                {
                    Console.WriteLine("  {0} {1}", type.Id, type.Name);
                    Print("    layout", printCapability.GetLayoutItems((int)size.Id, (int)type.Id));
                    Print("    quality", printCapability.GetQualityItems((int)size.Id, (int)type.Id));
                    Print("    paper source", printCapability.GetPaperSourceItems((int)size.Id, (int)type.Id));
                }
            }
            Print("colour mode", printCapability.GetColorModeItems());
            return 0;
        }

        /// <summary>
        /// Writes one line per item with the label in front; an empty list writes nothing.
        /// </summary>
        static void Print(string label, List<OptionItem> items)
        {
            foreach (OptionItem item in items)
            {
                Console.WriteLine("{0} {1} {2}", label, item.Id, item.Name);
            }
        }
    }
}
