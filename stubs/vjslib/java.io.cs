// Stand-in for the J# runtime (vjslib): the java.io streams that the game calls. Data streams are
// big-endian, and readUTF/writeUTF use Java's modified UTF-8 with a 2-byte length.
using System.IO;
using System.Text;

namespace java.io
{
    public class IOException : java.lang.Throwable
    {
        public IOException(string message) : base(message) { }
    }

    public class InputStream
    {
        protected internal Stream m_stream;

        public InputStream(Stream stream) { m_stream = stream; }

        /// <summary>The next byte, or -1 at the end of the data.</summary>
        public virtual int read() { return m_stream.ReadByte(); }

        public virtual void close() { m_stream.Close(); }
    }

    public class FileInputStream : InputStream
    {
        /// <summary>
        /// A missing file throws .NET's FileNotFoundException here, not java.io.IOException as
        /// Java's FileNotFoundException would be.
        /// </summary>
        public FileInputStream(string path) : base(File.OpenRead(path)) { }
    }

    public class ByteArrayInputStream : InputStream
    {
        public ByteArrayInputStream(sbyte[] data) : base(new MemoryStream((byte[])(System.Array)data, false)) { }
    }

    public class DataInputStream : InputStream
    {
        private readonly InputStream m_in;

        public DataInputStream(InputStream input) : base(input.m_stream) { m_in = input; }

        public override int read() { return m_in.read(); }

        public override void close() { m_in.close(); }

        private int readUnsignedByte()
        {
            int b = m_in.read();
            // At the end of the data this stub throws a plain IOException, where Java throws
            // EOFException, a subclass of it.
            if (b < 0)
                throw new IOException("end of data");
            return b;
        }

        public int readInt()
        {
            int b1 = readUnsignedByte(), b2 = readUnsignedByte(), b3 = readUnsignedByte(), b4 = readUnsignedByte();
            return (b1 << 24) | (b2 << 16) | (b3 << 8) | b4;
        }

        public short readShort()
        {
            int b1 = readUnsignedByte(), b2 = readUnsignedByte();
            return (short)((b1 << 8) | b2);
        }

        public sbyte readByte() { return (sbyte)readUnsignedByte(); }

        public bool readBoolean() { return readUnsignedByte() != 0; }

        public string readUTF()
        {
            int length = (ushort)readShort();
            StringBuilder sb = new StringBuilder(length);
            int read = 0;
            while (read < length)
            {
                int a = readUnsignedByte();
                read++;
                if (a < 0x80)
                    sb.Append((char)a);
                else if ((a & 0xE0) == 0xC0)
                {
                    // Continuation bytes are not checked here, unlike Java's readUTF, which throws
                    // UTFDataFormatException when a byte is not of the form 10xxxxxx.
                    sb.Append((char)(((a & 0x1F) << 6) | (readUnsignedByte() & 0x3F)));
                    read++;
                }
                else if ((a & 0xF0) == 0xE0)
                {
                    int b = readUnsignedByte(), c = readUnsignedByte();
                    sb.Append((char)(((a & 0x0F) << 12) | ((b & 0x3F) << 6) | (c & 0x3F)));
                    read += 2;
                }
                else
                    throw new IOException("malformed UTF-8");
            }
            return sb.ToString();
        }
    }

    public class OutputStream
    {
        protected internal Stream m_stream;

        public OutputStream(Stream stream) { m_stream = stream; }

        public virtual void close() { m_stream.Flush(); }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        public ByteArrayOutputStream() : base(new MemoryStream()) { }

        public sbyte[] toByteArray() { return (sbyte[])(System.Array)((MemoryStream)m_stream).ToArray(); }
    }

    public class DataOutputStream : OutputStream
    {
        public DataOutputStream(OutputStream output) : base(output.m_stream) { }

        public void writeInt(int v)
        {
            m_stream.WriteByte((byte)(v >> 24));
            m_stream.WriteByte((byte)(v >> 16));
            m_stream.WriteByte((byte)(v >> 8));
            m_stream.WriteByte((byte)v);
        }

        public void writeShort(int v)
        {
            m_stream.WriteByte((byte)(v >> 8));
            m_stream.WriteByte((byte)v);
        }
    }

    public class PrintStream
    {
        private readonly TextWriter m_writer;

        public PrintStream(TextWriter writer) { m_writer = writer; }

        public void println(string s) { m_writer.WriteLine(s); }
    }
}
