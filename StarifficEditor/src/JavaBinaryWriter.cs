/*
 * Turns numbers and strings into big-endian bytes and writes each byte straight to the wrapped
 * stream. Level.Export and Mesh.Export write their records through it, and WriteUTF builds its
 * bytes in a memory buffer first so the length can go in front.
 */
using System;
using System.IO;

namespace StarifficEditor
{
    /// <summary>Writes what java.io.DataInputStream reads: big-endian numbers, 16.16 fixed point
    /// and modified UTF-8 strings.</summary>
    public class JavaBinaryWriter
    {
        /// <summary>
        /// Not owned by the writer: Flush passes through to it, but nothing here closes it.
        /// </summary>
        private Stream m_stream;

        /// <summary>WriteFixedScaled multiplies its value by this first.</summary>
        public double FixedNumberScale = 1;

        public JavaBinaryWriter(Stream stream) { m_stream = stream; }

        public void Write(byte value) { m_stream.WriteByte(value); }

        public void Write(Int16 value)
        {
            // High byte first: 0x1234 writes 0x12 then 0x34, and each cast keeps only the low 8
            // bits of the shift.
            m_stream.WriteByte((byte)(value >> 8));
            m_stream.WriteByte((byte)value);
        }

        public void Write(int value)
        {
            // Most significant byte first, so 65536 (1.0 in 16.16) becomes 00 01 00 00.
            m_stream.WriteByte((byte)(value >> 24));
            m_stream.WriteByte((byte)(value >> 16));
            m_stream.WriteByte((byte)(value >> 8));
            m_stream.WriteByte((byte)value);
        }

        /// <summary>The value as 16.16 fixed point, truncated.</summary>
        public void WriteFixed(float value) { Write((int)(value * 65536.0)); }

        /// <summary>
        /// With FixedNumberScale at 0.5, a value of 3.0 becomes 1.5 and is written as 98304.
        /// </summary>
        public void WriteFixedScaled(float value) { Write((int)(value * FixedNumberScale * 65536.0)); }

        /// <summary>A 2-byte length, then the text in modified UTF-8 (a NUL takes two bytes).</summary>
        public void WriteUTF(string text)
        {
            MemoryStream bytes = new MemoryStream();
            foreach (char c in text)
            {
                // NUL fails this test and takes the two-byte branch as C0 80, while é (0xE9) there
                // becomes C3 A9.
                if (c >= 0x01 && c <= 0x7F)
                    bytes.WriteByte((byte)c);
                else if (c <= 0x7FF)
                {
                    bytes.WriteByte((byte)(0xC0 | (c >> 6)));
                    bytes.WriteByte((byte)(0x80 | (c & 0x3F)));
                }
                else
                {
                    // Each UTF-16 char is encoded on its own, so a surrogate pair becomes two
                    // three-byte groups.
                    bytes.WriteByte((byte)(0xE0 | (c >> 12)));
                    bytes.WriteByte((byte)(0x80 | ((c >> 6) & 0x3F)));
                    bytes.WriteByte((byte)(0x80 | (c & 0x3F)));
                }
            }
            // The prefix counts encoded bytes, not chars, so "é" gets a length of 2.
            Write((Int16)bytes.Length);
            bytes.WriteTo(m_stream);
        }

        /// <summary>
        /// The writer keeps no buffer of its own, so this only flushes the wrapped stream.
        /// </summary>
        public void Flush() { m_stream.Flush(); }
    }
}
