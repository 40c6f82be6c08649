// Stands in for the printer component, a device: it reads what the printer supports from a JSON
// file of media sizes by id, in each the media types by id, and in each of those the layouts,
// qualities and paper sources.
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Mivolix.Imaging
{
    public class EscprComponent
    {
        JsonElement printer;

        public EscprComponent(string path)
        {
            printer = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
        }

        public int[] getSupportedMediaSizeArray()
        {
            return printer.EnumerateObject().Select(size => int.Parse(size.Name)).ToArray();
        }

        public int[] getSupportedMediaTypeArray(int mediaSizeId)
        {
            return printer.GetProperty(mediaSizeId.ToString()).EnumerateObject().Select(type => int.Parse(type.Name)).ToArray();
        }

        public uint[] getSupportedLayoutArray(int mediaSizeId, int mediaTypeId)
        {
            return GetOptions(mediaSizeId, mediaTypeId, "layouts");
        }

        public uint[] getSupportedQualityArray(int mediaSizeId, int mediaTypeId)
        {
            return GetOptions(mediaSizeId, mediaTypeId, "qualities");
        }

        public uint[] getSupportedPaperSourceArray(int mediaSizeId, int mediaTypeId)
        {
            return GetOptions(mediaSizeId, mediaTypeId, "paperSources");
        }

        uint[] GetOptions(int mediaSizeId, int mediaTypeId, string option)
        {
            return printer.GetProperty(mediaSizeId.ToString()).GetProperty(mediaTypeId.ToString()).GetProperty(option)
                .EnumerateArray().Select(id => id.GetUInt32()).ToArray();
        }
    }
}
