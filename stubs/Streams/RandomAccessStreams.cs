// Stands in for the Windows Runtime's Windows.Storage.Streams random access streams: a .NET stream,
// in memory unless AsRandomAccessStream hands one in.
using System.IO;

namespace Windows.Storage.Streams
{
    public interface IRandomAccessStream
    {
        void Seek(ulong position);
    }

    public class InMemoryRandomAccessStream : IRandomAccessStream
    {
        internal Stream stream;

        public InMemoryRandomAccessStream() : this(new MemoryStream())
        {
        }

        internal InMemoryRandomAccessStream(Stream stream)
        {
            this.stream = stream;
        }

        public void Seek(ulong position)
        {
            stream.Seek((long)position, SeekOrigin.Begin);
        }
    }
}
