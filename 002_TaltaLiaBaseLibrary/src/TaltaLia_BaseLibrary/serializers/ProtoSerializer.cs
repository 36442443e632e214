/*
 * Implements IDataSerializer with protobuf-net: it writes an object into a memory stream and
 * returns a copy of the written bytes.
 */
using System.IO;
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.serializers
{
    public class ProtoSerializer : IDataSerializer
    {
        public byte[] SerializeObject(object o)
        {
            byte[] data;
            using (MemoryStream m = new MemoryStream())
            {
                Serializer.Serialize(m, o);
                // ToArray copies only the bytes written, so the array stays valid after the stream
                // is disposed.
                data = m.ToArray();
            }

            return data;
        }
    }
}
