/*
 * Reads and writes big-endian shorts and ints on MemoryStreams, and frames NetMessages as a 2-byte
 * ID, a 4-byte payload length and the payload. Serializing joins each message's frame one after
 * another. Deserializing walks the buffer frame by frame and decodes each payload with the
 * deserializer registered for its ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace ClientServerCommon
{
    /// <summary>
    /// 网络工具包
    /// </summary>
    public class NetTools
    {
        /// <summary>
        /// 读取整数
        /// </summary>
        /// <returns></returns>
        public static int readIntFromMemoryStream(MemoryStream memoryStream)
        {
            byte[] answer = new byte[4];
            memoryStream.Read(answer, 0, 4);
            int intValue = System.BitConverter.ToInt32(answer, 0);
            // BitConverter reads in host order, and NetworkToHostOrder swaps the bytes on
            // little-endian hosts, so the value is read as big-endian to match the write methods.
            intValue = IPAddress.NetworkToHostOrder(intValue);
            return intValue;
        }
        /// <summary>
        /// 读取短整数
        /// </summary>
        /// <returns></returns>
        public static short readShortFromMemoryStream(MemoryStream memoryStream)
        {
            byte[] answer = new byte[2];
            memoryStream.Read(answer, 0, 2);
            short shortValue = System.BitConverter.ToInt16(answer, 0);
            shortValue = IPAddress.NetworkToHostOrder(shortValue);
            return shortValue;
        }
        /// <summary>
        /// 写入整数
        /// </summary>
        /// <param name="memoryStream"></param>
        /// <param name="value"></param>
        public static void writeIntToMemoryStream(MemoryStream memoryStream, int value)
        {
            // The value is converted to network order first, so its 4 bytes go out most
            // significant byte first.
            byte[] data = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
            memoryStream.Write(data, 0, data.Length);
        }
        /// <summary>
        /// 写入短整数
        /// </summary>
        /// <param name="memoryStream"></param>
        /// <param name="value"></param>
        public static void writeShortToMemoryStream(MemoryStream memoryStream, short value)
        {
            // Works like the int case but produces 2 bytes.
            byte[] data = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
            memoryStream.Write(data, 0, data.Length);
        }
        /// <summary>
        /// 写入二进制数据
        /// </summary>
        /// <param name="memoryStream"></param>
        /// <param name="value"></param>
        public static void writeBytesToMemoryStream(MemoryStream memoryStream, byte[] value)
        {
            memoryStream.Write(value, 0, value.Length);
        }



        /// <summary>
        /// 将多个NetMessage一个接着一个序列化到一个 byte数组中返回
        /// </summary>
        /// <param name="allNetMessages"></param>
        /// <returns></returns>
        public static byte[] serializeNetMessagesToBytes(List<NetMessage> allNetMessages)
        {
            // The stream grows as needed, and ToArray returns only the bytes written.
            MemoryStream memoryStream = new MemoryStream();
            foreach (NetMessage netMessage in allNetMessages)
            {
                NetTools.writeBytesToMemoryStream(memoryStream, netMessage.getBytes());
            }
            return memoryStream.ToArray();
        }
        /// <summary>
        /// 从一个字节数组中解析出多一个NetMessage
        /// </summary>
        /// <param name="allBytes"></param>
        /// <returns></returns>
        public static List<NetMessage> deserializeNetMessagesFromBytes(byte[] allBytes)
        {
            List<NetMessage> allMessage = new List<NetMessage>();
            try
            {
                MemoryStream memoryStream = new MemoryStream(allBytes);
                memoryStream.Position = 0;
                // Stops when fewer than 6 bytes, one header, remain; for example, 4 leftover bytes
                // after a complete frame end the loop.
                while (memoryStream.Length >= memoryStream.Position + 2 + 4)
                {
                    //读取ID
                    short messageId = NetTools.readShortFromMemoryStream(memoryStream);
                    //读取长度
                    int byteMessageLength = NetTools.readIntFromMemoryStream(memoryStream);
                    // A negative length, or one longer than the bytes left, ends parsing, so a
                    // cut-off last frame is dropped while the earlier messages are kept.
                    if (byteMessageLength < 0 || byteMessageLength > memoryStream.Length - memoryStream.Position)
                    {
                        break;
                    }
                    //读取消息
                    byte[] bytesMessage = new byte[byteMessageLength];
                    // A zero length leaves an empty array, and that empty array is still passed to
                    // the deserializer.
                    if (byteMessageLength > 0)
                    {
                        memoryStream.Read(bytesMessage, 0, byteMessageLength);
                    }
                    // An unregistered ID throws here, and the catch below then ends parsing.
                    IProbuffDeserializer probuffDeserializer = ProbuffRegister.getProbuffDeserializer(messageId);
                    object probuffObject = probuffDeserializer.deserialize(bytesMessage);
                    allMessage.Add(new NetMessage(messageId, probuffObject));
                }
            }
            catch (Exception e)
            {

                // Any exception is reported only by writing its message to the console, and the
                // messages parsed before it are still returned.
                Console.WriteLine(e.Message);
            }
            return allMessage;
        }
    }
}
