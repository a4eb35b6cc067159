/*
 * Keeps two static tables keyed by message ID, one of serializers and one of deserializers. The
 * generic register methods must fill them before NetMessage and NetTools look anything up. Each
 * entry wraps protobuf-net for one message type.
 */
using Probuff;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ClientServerCommon
{
    public class ProbuffRegister
    {
        /// <summary>
        /// Probuff序列化器
        /// </summary>
        protected static Dictionary<short, IProbuffSerializer> m_probuffSerializers = new Dictionary<short, IProbuffSerializer>();
        /// <summary>
        /// Probuff反序列化器
        /// </summary>
        protected static Dictionary<short, IProbuffDeserializer> m_probuffDeserializers = new Dictionary<short, IProbuffDeserializer>();

        public static void registerProbuffSerializer<T>(short messageId) {
            // Dictionary.Add throws ArgumentException if this ID is already registered; the same
            // holds for the deserializer table.
            m_probuffSerializers.Add(messageId, new ProbuffSerializer<T>());
        }
        public static void registerProbuffDeserializer<T>(short messageId) {
            m_probuffDeserializers.Add(messageId, new ProbuffDeserializer<T>());
        }

        public static IProbuffSerializer getProbuffSerializer(short messageId) {
            // The indexer throws KeyNotFoundException for an ID that was never registered.
            return m_probuffSerializers[messageId];
        }
        public static IProbuffDeserializer getProbuffDeserializer(short messageId) {
            return m_probuffDeserializers[messageId];
        }
    }

    public class ProbuffSerializer<T> : IProbuffSerializer
    {
        public byte[] serialize(object message)
        {
            MemoryStream memoryStream = new MemoryStream();
            // Writes into a fresh stream and returns its whole contents as a new array.
            ProtoBuf.Serializer.Serialize<object>(memoryStream, message);
            memoryStream.Position = 0;
            return memoryStream.ToArray();
        }
    }

    public class ProbuffDeserializer<T> : IProbuffDeserializer
    {
        public object deserialize(byte[] bytes)
        {
            MemoryStream memoryStream = new MemoryStream(bytes);
            memoryStream.Position = 0;
            // T decides which class protobuf-net builds from the bytes, so it must match the type
            // sent under this ID.
            var result = ProtoBuf.Serializer.Deserialize<T>(memoryStream);
            return result;
        }
    }
}
