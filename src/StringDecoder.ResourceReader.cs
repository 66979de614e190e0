/*
 * Reads little-endian integers and counted byte runs from the stream the reader holds. Every read
 * goes through Fill, which loops until the request is met in full, so a stream that ends early
 * throws EndOfStreamException instead of giving a short result.
 */
using System;
using System.IO;

internal static partial class StringDecoder
{
    /// <summary>
    /// Reads little-endian integers and byte runs from the string resource's stream.
    /// </summary>
    private sealed partial class ResourceReader
    {
        public Int16 ReadInt16()
        {
            Fill(buffer, 2);
            // Low byte first: bytes 0x34, 0x12 give 0x1234. The cast keeps the low 16 bits, so
            // 0xFF, 0xFF gives -1.
            return (Int16) (buffer[0] | buffer[1] << 8);
        }
        public Int32 ReadInt32()
        {
            Fill(buffer, 4);
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }
        public Byte[] ReadBytes(Int32 count)
        {
            Byte[] bytes = new Byte[count];
            Fill(bytes, count);
            return bytes;
        }
        public Stream GetStream()
        {
            return stream;
        }
        public void Close()
        {
            stream.Close();
        }
        private void Fill(Byte[] target, Int32 count)
        {
            for (Int32 done = 0; done < count; )
            {
                // Read may return fewer bytes than asked, so the loop resumes at done. Zero means
                // the stream has ended.
                Int32 read = stream.Read(target, done, count - done);
                if (read == 0)
                    throw new EndOfStreamException();
                done += read;
            }
        }
    }
}
