/*
 * Builds the choice lists for a print settings screen by asking escprLib which values are
 * supported and pairing each numeric id with a localized name from a resource map. Sizes are
 * queried alone, types per size id, and layout, quality and paper source per size and type pair,
 * so the Id values of earlier lists fit the parameters of later calls. Color modes are a fixed
 * pair that escprLib is never asked about.
 */
using System.Collections.Generic;
using Mivolix.Imaging;
using Windows.ApplicationModel.Resources;

namespace GalmeRex
{
    class PrintCapability
    {
        /// <summary>
        /// Source of every supported-value array below; the class holds it but does not create it.
        /// </summary>
        private EscprComponent escprLib;
        private  ResourceLoader commonReswLoader;
        private  ResourceLoader sizeReswLoader;
        private  ResourceLoader typeReswLoader;
        private  ResourceLoader qualityReswLoader;
        private  ResourceLoader paperSourceReswLoader;

        /// <summary>
        /// Opens five resource maps once per instance, so each list method only looks up strings.
        /// </summary>
        public PrintCapability(EscprComponent escprLib)
        {
            this.escprLib = escprLib;
            commonReswLoader = new ResourceLoader("Resources");
            sizeReswLoader = new ResourceLoader("MediaSize");
            typeReswLoader = new ResourceLoader("MediaType");
            qualityReswLoader = new ResourceLoader("PrintQuality");
            paperSourceReswLoader = new ResourceLoader("PaperSource");
        }

        public List<OptionItem> GetMediaSizeItems()
        {
            int[] supportedSizeArray = escprLib.getSupportedMediaSizeArray();

            List<OptionItem> mediaSizeItems = new List<OptionItem>();
            foreach (int size in supportedSizeArray)
            {
                // Only ids below 99 become items; any other id escprLib reports is left out of the
                // list.
                if (size < 99)
                {
                    // The resource key is the id padded to four decimal digits, e.g. size 5 looks
                    // up "0005".
                    mediaSizeItems.Add(new OptionItem{ Id = (uint)size,
                            Name = sizeReswLoader.GetString(string.Format("{0:D4}", size))});
                }
            }
            // Ascending by Id: the uint difference wraps, and casting back to int restores its
            // sign, e.g. Ids 3 and 5 give -2.
            mediaSizeItems.Sort((x, y) => { return (int)(x.Id - y.Id); });
            return mediaSizeItems;
        }

        public List<OptionItem> GetMediaTypeItems(int mediaSizeId)
        {
            int[] supportedTypeArray = escprLib.getSupportedMediaTypeArray(mediaSizeId);

            List<OptionItem> mediaTypeItems = new List<OptionItem>();
            foreach (int type in supportedTypeArray)
            {
                // Unlike sizes, every reported type is kept, keyed the same way, e.g. 12 becomes
                // "0012".
                mediaTypeItems.Add(new OptionItem { Id = (uint)type,
                        Name = typeReswLoader.GetString(string.Format("{0:D4}", type))});
            }
            mediaTypeItems.Sort((x, y) => { return (int)(x.Id - y.Id); });
            return mediaTypeItems;
        }

        public List<OptionItem> GetLayoutItems(int mediaSizeId, int mediaTypeId)
        {
            uint[] supportedLayoutArray = escprLib.getSupportedLayoutArray(mediaSizeId, mediaTypeId);

            List<OptionItem> layoutItems = new List<OptionItem>();
            foreach (uint layout in supportedLayoutArray)
            {
                // Only values 1 and 2 yield items; other values are dropped, and the list keeps
                // escprLib's order unsorted.
                switch (layout)
                {
                    case 1:
                        layoutItems.Add(new OptionItem { Id = layout, Name = commonReswLoader.GetString("BORDERLESS") });
                        break;
                    case 2:
                        layoutItems.Add(new OptionItem { Id = layout, Name = commonReswLoader.GetString("BORDERS") });
                        break;
                }
            }
            return layoutItems;
        }

        public List<OptionItem> GetQualityItems(int mediaSizeId, int mediaTypeId)
        {
            uint[] supportedQualityArray = escprLib.getSupportedQualityArray(mediaSizeId, mediaTypeId);

            List<OptionItem> qualityItems = new List<OptionItem>();
            foreach (uint quality in supportedQualityArray)
            {
                string resourceKey;
                switch (quality)
                {
                    case 1:
                        resourceKey = "DRAFT";
                        break;
                    case 2:
                        resourceKey = "NORMAL";
                        break;
                    case 4:
                        resourceKey = "HIGH";
                        break;
                    // Unmatched values are still listed, under the shared UNKNOWN label with their
                    // own Id.
                    default:
                        resourceKey = "UNKNOWN";
                        break;
                }
                qualityItems.Add(new OptionItem { Id = quality, Name = qualityReswLoader.GetString(resourceKey) });
            }
            // Reversing the operands lists the highest value first, e.g. reported 1, 4, 2 come
            // back as 4 (HIGH), 2 (NORMAL), 1 (DRAFT).
            qualityItems.Sort((x, y) => { return (int)(y.Id - x.Id); });   // Descending order
            return qualityItems;
        }

        public List<OptionItem> GetPaperSourceItems(int mediaSizeId, int mediaTypeId)
        {
            uint[] supportedPaperSourceArray = escprLib.getSupportedPaperSourceArray(mediaSizeId, mediaTypeId);

            List<OptionItem> paperSourceItems = new List<OptionItem>();
            foreach (uint paperSource in supportedPaperSourceArray)
            {
                // Keys here are four hex digits, not decimal, e.g. 16 looks up "0010"; order is
                // left as reported.
                paperSourceItems.Add(new OptionItem { Id = paperSource,
                         Name = paperSourceReswLoader.GetString(string.Format("{0:X4}", paperSource)) });
            }
            return paperSourceItems;
        }

        /// <summary>
        /// Ids 0 and 1 are fixed and returned whatever escprLib supports.
        /// </summary>
        public List<OptionItem> GetColorModeItems()
        {
            List<OptionItem> colorModes = new List<OptionItem>();
            colorModes.Add(new OptionItem { Id = 0, Name = commonReswLoader.GetString("Color") });
            colorModes.Add(new OptionItem { Id = 1, Name = commonReswLoader.GetString("Grayscale") });
            return colorModes;
        }
    }
}
