// Stand-in for the outside library AltSerialize (its AltSerializer class), which no package
// registry serves. Only the members this project calls: a binary writer and reader over one
// Stream, so that what one side writes the other side reads back in the same order.
using System;
using System.IO;
using System.Text;

namespace AltSerialize
{
    public class AltSerializer
    {
        private readonly BinaryWriter writer;
        private readonly BinaryReader reader;

        public AltSerializer(Stream stream)
        {
            this.writer = new BinaryWriter(stream, Encoding.UTF8, true);
            this.reader = new BinaryReader(stream, Encoding.UTF8, true);
        }

        public void Write(byte value) { writer.Write(value); }
        public void Write(bool value) { writer.Write(value); }
        public void Write(short value) { writer.Write(value); }
        public void Write(ushort value) { writer.Write(value); }
        public void Write(int value) { writer.Write(value); }
        public void Write(long value) { writer.Write(value); }
        public void Write(double value) { writer.Write(value); }
        public void Write(DateTime value) { writer.Write(value.ToBinary()); }
        public void Write(Guid value) { writer.Write(value.ToByteArray()); }

        /// <summary>Writes the bytes only; the caller writes the length where it needs one.</summary>
        public void Write(byte[] value) { writer.Write(value); }
        public void Write(byte[] value, int offset, int count) { writer.Write(value, offset, count); }

        /// <summary>A string may be null: a flag byte comes first.</summary>
        public void Write(string value)
        {
            writer.Write(value != null);
            if (value != null)
                writer.Write(value);
        }

        public byte ReadByte() { return reader.ReadByte(); }
        public bool ReadBool() { return reader.ReadBoolean(); }
        public short ReadInt16() { return reader.ReadInt16(); }
        public ushort ReadUInt16() { return reader.ReadUInt16(); }
        public int ReadInt32() { return reader.ReadInt32(); }
        public long ReadInt64() { return reader.ReadInt64(); }
        public double ReadDouble() { return reader.ReadDouble(); }
        public DateTime ReadDateTime() { return DateTime.FromBinary(reader.ReadInt64()); }
        public Guid ReadGuid() { return new Guid(reader.ReadBytes(16)); }
        public byte[] ReadBytes(int count) { return reader.ReadBytes(count); }

        public string ReadString()
        {
            return reader.ReadBoolean() ? reader.ReadString() : null;
        }
    }
}
