/*
 * Pairs a short message ID with a protobuf object and turns the pair into one framed packet. The
 * serializer registered for the ID encodes the object, and the ID and payload length are written
 * ahead of it in network byte order. NetTools reads this same layout back.
 */
using System.IO;

namespace ClientServerCommon
{
    /// <summary>
    /// 消息类定义
    /// </summary>
    public class NetMessage
    {
        /// <summary>
        /// 消息ID
        /// </summary>
        protected short m_messageId;
        /// <summary>
        /// 消息ID
        /// </summary>
        public short MessageId { get { return m_messageId; } }

        /// <summary>
        /// 消息值
        /// </summary>
        protected object m_probuffObject;
        /// <summary>
        /// 消息值
        /// </summary>
        public object ProbuffObject { get { return m_probuffObject; } }

        public NetMessage(short messageId, object probuffObject)
        {
            m_messageId = messageId;
            m_probuffObject = probuffObject;
        }


        /// <summary>
        /// 获取包含ID的二进制格式
        /// </summary>
        /// <returns></returns>
        public byte[] getBytes()
        {
            // Throws if no serializer was registered for this ID.
            IProbuffSerializer probuffSerializer = ProbuffRegister.getProbuffSerializer(m_messageId);
            //数据
            byte[] data = probuffSerializer.serialize(m_probuffObject);

            //加上4为长度
            int totalLength = 2 + 4 + data.Length;
            //序列化流
            byte[] allBytes = new byte[totalLength];
            // The stream wraps the preallocated array, so each write fills allBytes directly. For
            // example, a 10-byte payload gives 16 bytes: the ID at 0-1, the length 10 at 2-5 and
            // the payload at 6-15.
            MemoryStream ms = new MemoryStream(allBytes);
            //写入2位的消息ID
            NetTools.writeShortToMemoryStream(ms, m_messageId);
            //写入4位长度
            NetTools.writeIntToMemoryStream(ms, data.Length);
            //写入真正的消息
            NetTools.writeBytesToMemoryStream(ms, data);
            ms.Dispose();
            return allBytes;
        }
    }
}
