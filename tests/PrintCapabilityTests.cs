/*
 * Writes printer JSON to a temporary file, reads it through EscprComponent into PrintCapability,
 * and compares each option list, as "id name" strings, with the expected ids, names and order. The
 * JSON maps a media size id to media type ids, and each type to its layout, quality and paper
 * source arrays.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mivolix.Imaging;
using Xunit;

namespace GalmeRex.Tests
{
    public class PrintCapabilityTests
    {
        static PrintCapability MakePrintCapability(string printer)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, printer);
            return new PrintCapability(new EscprComponent(path));
        }

        /// <summary>
        /// Id and name are joined by one space, so an item with an empty name shows as, for
        /// example, "98 ".
        /// </summary>
        static string[] Show(List<OptionItem> items)
        {
            return items.Select(item => item.Id + " " + item.Name).ToArray();
        }

        [Fact]
        public void ListsThePrintersOptionsWithTheirNames()
        {
            PrintCapability printCapability = MakePrintCapability(
                """{ "4": { "11": { "layouts": [1], "qualities": [2], "paperSources": [16] } } }""");
            Assert.Equal(new[] { "4 L 89 x 127 mm" }, Show(printCapability.GetMediaSizeItems()));
            Assert.Equal(new[] { "11 Glossy photo paper" }, Show(printCapability.GetMediaTypeItems(4)));
            Assert.Equal(new[] { "1 Borderless" }, Show(printCapability.GetLayoutItems(4, 11)));
            Assert.Equal(new[] { "2 Normal" }, Show(printCapability.GetQualityItems(4, 11)));
            Assert.Equal(new[] { "16 Front cassette" }, Show(printCapability.GetPaperSourceItems(4, 11)));
            // The file names no colour modes, yet both are expected.
            Assert.Equal(new[] { "0 Color", "1 Grayscale" }, Show(printCapability.GetColorModeItems()));
        }

        [Fact]
        public void SizesFrom99AreDroppedAndSizesAndTypesSorted()
        {
            // Sizes appear in the file as 99, 15, 98, 4 and are expected as 4, 15, 98, so 99 is
            // dropped and 98 is kept with an empty name. Types 27 and 0 come back as 0 then 27.
            PrintCapability printCapability = MakePrintCapability("""{ "99": {}, "15": { "27": {}, "0": {} }, "98": {}, "4": {} }""");
            Assert.Equal(new[] { "4 L 89 x 127 mm", "15 10 x 15 cm", "98 " }, Show(printCapability.GetMediaSizeItems()));
            Assert.Equal(new[] { "0 Plain paper", "27 Matte paper" }, Show(printCapability.GetMediaTypeItems(15)));
        }

        [Fact]
        public void LayoutsQualitiesAndPaperSourcesFollowTheirRules()
        {
            PrintCapability printCapability = MakePrintCapability(
                """{ "0": { "0": { "layouts": [2, 3, 1], "qualities": [1, 4, 3, 2], "paperSources": [128, 16, 1] } } }""");
            // Layout 3 is expected to be left out, and 2 to come before 1.
            Assert.Equal(new[] { "2 With borders", "1 Borderless" }, Show(printCapability.GetLayoutItems(0, 0)));
            // The file gives qualities as 1, 4, 3, 2, and they are expected from 4 down to 1, with
            // 3 named Unknown.
            Assert.Equal(new[] { "4 High", "3 Unknown", "2 Normal", "1 Draft" }, Show(printCapability.GetQualityItems(0, 0)));
            // All three paper sources are kept, from 128 down to 1.
            Assert.Equal(new[] { "128 Auto select", "16 Front cassette", "1 Rear tray" }, Show(printCapability.GetPaperSourceItems(0, 0)));
        }
    }
}
