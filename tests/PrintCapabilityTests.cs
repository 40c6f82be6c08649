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

        static string[] Show(List<OptionItem> items)
        {
            return items.Select(item => item.Id + " " + item.Name).ToArray();
        }

        [Fact]
        public void ListsThePrintersOptionsWithTheirNames()
        {
            PrintCapability printCapability = MakePrintCapability(
                "{ \"4\": { \"11\": { \"layouts\": [1], \"qualities\": [2], \"paperSources\": [16] } } }");
            Assert.Equal(new[] { "4 L 89 x 127 mm" }, Show(printCapability.GetMediaSizeItems()));
            Assert.Equal(new[] { "11 Glossy photo paper" }, Show(printCapability.GetMediaTypeItems(4)));
            Assert.Equal(new[] { "1 Borderless" }, Show(printCapability.GetLayoutItems(4, 11)));
            Assert.Equal(new[] { "2 Normal" }, Show(printCapability.GetQualityItems(4, 11)));
            Assert.Equal(new[] { "16 Front cassette" }, Show(printCapability.GetPaperSourceItems(4, 11)));
            Assert.Equal(new[] { "0 Color", "1 Grayscale" }, Show(printCapability.GetColorModeItems()));
        }
    }
}
