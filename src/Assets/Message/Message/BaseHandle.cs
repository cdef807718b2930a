/*
 * Decodes values from a byte buffer through static readers that share a caller-owned cursor: each
 * reads at pos and advances it by the bytes consumed, so calls must follow the order the fields
 * were written in.
 */
using UnityEngine;
using System;
using System.Text;

namespace Message
{
    /// <summary>
    /// 消息处理基类
    /// </summary>
    class BaseHandle
    {
        public BaseHandle()
        {
        }

        public static byte Read_Byte(byte[] buffer, ref int pos)
        {
            byte data = buffer[pos];
            pos += 1;

            return data;
        }

        public static bool Read_Boolean(byte[] buffer, ref int pos)
        {
            byte data = buffer[pos];
            pos += 1;

            // Any nonzero byte counts as true, not just 1.
            if (data > 0)
                return true;
            else
                return false;
        }

        public static Int16 Read_Int16(byte[] buffer, ref int pos)
        {
            // BitConverter uses the machine's byte order, and it throws if fewer than 2 bytes
            // remain at pos.
            Int16 data = BitConverter.ToInt16(buffer, pos);
            pos += 2;

            return data;
        }

        public static Int32 Read_Int32(byte[] buffer, ref int pos)
        {
            Int32 data = BitConverter.ToInt32(buffer, pos);
            pos += 4;

            return data;
        }

        public static Int64 Read_Int64(byte[] buffer, ref int pos)
        {
            Int64 data = BitConverter.ToInt64(buffer, pos);
            pos += 8;

            return data;
        }

        public static float Read_Single(byte[] buffer, ref int pos)
        {
            var data = Read_Int32(buffer, ref pos);

            // The value is sent as a 4-byte integer scaled by 100, so 1234 becomes 12.34.
            float _data = data;
            _data /= 100f;

            return _data;
        }

        public static double Read_Double(byte[] buffer, ref int pos)
        {
            // Same 4-byte, divide-by-100 encoding as Read_Single.
            var data = Read_Int32(buffer, ref pos);

            double _data = data;
            _data /= 100d;

            return _data;
        }

        public static string Read_String(byte[] buffer, ref int pos)
        {
            // A 2-byte length prefix gives the string's size in bytes, not characters.
            var preData = Read_Int16(buffer, ref pos);

            // A length of 0 yields an empty string and leaves pos after the prefix.
            var data = Encoding.UTF8.GetString(buffer, pos, preData);
            pos += preData;

            return data;
        }
    }
}
