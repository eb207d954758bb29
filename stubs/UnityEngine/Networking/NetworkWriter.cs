// Stand-in for UNet's NetworkWriter and NetworkReader: a real byte encoding (packed uint32 as a
// 7-bit varint, strings as UTF-8 with their length, bools as one byte) so that a behaviour's
// OnSerialize output reads back through OnDeserialize.
using System.IO;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter writer;

        public NetworkWriter() { writer = new BinaryWriter(stream); }

        public void WritePackedUInt32(uint value) { writer.Write7BitEncodedInt64(value); }
        // A null string is written as an empty one, as UNet does.
        public void Write(string value) { writer.Write(value ?? ""); }
        public void Write(bool value) { writer.Write(value); }
        public byte[] ToArray() { writer.Flush(); return stream.ToArray(); }
    }

    public class NetworkReader
    {
        readonly BinaryReader reader;

        public NetworkReader(byte[] buffer) { reader = new BinaryReader(new MemoryStream(buffer)); }

        public uint ReadPackedUInt32() { return (uint)reader.Read7BitEncodedInt64(); }
        public string ReadString() { return reader.ReadString(); }
        public bool ReadBoolean() { return reader.ReadBoolean(); }
    }
}
