// Stands in for the extension methods that carry streams between .NET and the Windows Runtime.
using Windows.Storage.Streams;

namespace System.IO
{
    public static class WindowsRuntimeStreamExtensions
    {
        public static IRandomAccessStream AsRandomAccessStream(this Stream stream)
        {
            return new InMemoryRandomAccessStream(stream);
        }

        public static Stream AsStream(this IRandomAccessStream stream)
        {
            return ((InMemoryRandomAccessStream)stream).stream;
        }
    }
}
