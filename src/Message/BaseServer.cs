/*
 * Static writers append values to the shared gStream in call order, so each message is built by a
 * sequence of Write_ calls. Integers use BitConverter's machine byte order.
 */
using System;
using System.IO;
using System.Text;

namespace Message
{
    /// <summary>
    /// 消息发送基类 (the mirror of BaseHandle's readers)
    /// </summary>
    class BaseServer
    {
        public static MemoryStream gStream = new MemoryStream();

        public static void Write_Byte(byte data)
        {
            gStream.WriteByte(data);
        }

        public static void Write_Boolean(bool data)
        {
            gStream.WriteByte(data ? (byte)1 : (byte)0);
        }

        public static void Write_Int16(Int16 data)
        {
            byte[] bytes = BitConverter.GetBytes(data);
            gStream.Write(bytes, 0, bytes.Length);
        }

        public static void Write_Int32(Int32 data)
        {
            byte[] bytes = BitConverter.GetBytes(data);
            gStream.Write(bytes, 0, bytes.Length);
        }

        public static void Write_Int64(Int64 data)
        {
            byte[] bytes = BitConverter.GetBytes(data);
            gStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Sent as fixed point in hundredths: 1.236f becomes 124.
        /// </summary>
        public static void Write_Single(float data)
        {
            Write_Int32((Int32)Math.Round(data * 100f));
        }

        public static void Write_String(string data)
        {
            // Null is written as an empty string; the Int16 prefix counts UTF-8 bytes, not
            // characters, so "é" is written with length 2.
            byte[] bytes = Encoding.UTF8.GetBytes(data ?? string.Empty);
            Write_Int16((Int16)bytes.Length);
            gStream.Write(bytes, 0, bytes.Length);
        }
    }
}
