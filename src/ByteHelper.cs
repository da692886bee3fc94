/*
 * Static helpers that read and write fixed-size fields in byte arrays for the client-server packet
 * format. Readers copy a slice at an offset and decode it. Writers copy a value's bytes in at
 * writeIndex and advance that index by the bytes written, so consecutive writes lay fields end to
 * end. Integer byte order is whatever BitConverter uses on the running machine.
 */
using System;
using System.Linq;
using System.Text;


/// <summary>
/// 2进制字节流帮助类  用于服务器和客户端做字节流交互
/// </summary>

    public class ByteHelper
    {
        /// <summary>
        /// Every reader goes through Array.Copy, so an offset or length past the end of data throws
        /// instead of returning partial bytes.
        /// </summary>
        public static byte[] ReadBytes(byte[] data, int from, int len)
        {
            byte[] result = new byte[len];
            Array.Copy(data, from, result, 0, len);
            return result;
        }
        public static byte ReadByte(byte[] data, int from)
        {
            byte[] result = new byte[1];
            Array.Copy(data, from, result, 0, 1);
            return result[0];
        }
        public static int ReadInt32(byte[] data, int from)
        {
            byte[] tmp = new byte[4];
            Array.Copy(data, from, tmp, 0, 4);
            return BitConverter.ToInt32(tmp, 0);
        }
        public static string ReadString(byte[] data, int from, int len)
        {
            byte[] tmp = new byte[len];
            Array.Copy(data, from, tmp, 0, len);
            return Encoding.UTF8.GetString(tmp);
        }
        public static UInt16 ReadUInt16(byte[] data, int from)
        {
            byte[] tmp = new byte[2];
            Array.Copy(data, from, tmp, 0, 2);
            return BitConverter.ToUInt16(tmp, 0);
        }
        public static void WriteUInt16(ref byte[] packet, ref int writeIndex, UInt16 value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            Array.Copy(bytes, 0, packet, writeIndex, 2);
            writeIndex += 2;
        }
        public static void WriteInt32(ref byte[] packet, ref int writeIndex, int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            Array.Copy(bytes, 0, packet, writeIndex, 4);
            writeIndex += 4;
        }
        public static void WriteBytes(ref byte[] packet, ref int writeIndex, byte[] data, int len)
        {
            Array.Copy(data, 0, packet, writeIndex, len);
            writeIndex += len;
        }
        public static void ClearBytes(byte[] packet, int len, int startindex = 0)
        {
            Array.Clear(packet, startindex, len);
        }
        /// <summary>
        /// Offset 6 is the Int32 after the three UInt16 header fields (length, ID, flag) that
        /// TCPPacketBuilder writes, so this returns that packet's sequence value.
        /// </summary>
        public static int GetSN(byte[] packet)
        {
            return ReadInt32(packet, 6);
        }
    }
