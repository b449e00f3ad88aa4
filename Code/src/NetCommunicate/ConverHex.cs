/*
 * Converts between numbers, text and the uppercase hex strings used for protocol frames.
 * ConverToHex and ConverToGBK build fields for outgoing commands, StrToHexByte turns a command
 * string into bytes for the socket, and ByteToHexStr turns received bytes back into text.
 */
using System;
using System.Text;

namespace NetCommunicate
{
    /// <summary>
    /// 十六进制文本转换：协议帧在程序里都是大写十六进制字符串
    /// </summary>
    public static class ConverHex
    {
        /// <summary>
        /// 名字、职务字段的字节数（不足补 0）
        /// </summary>
        private const int TextFieldBytes = 16;

        /// <summary>
        /// 数值转为 len 位大写十六进制，前面补 0，例如 ConverToHex(3, 26) = "01A"
        /// </summary>
        public static string ConverToHex(int len, int value)
        {
            // A value wider than len is not cut: ConverToHex(2, 300) gives "12C", while
            // ConverToHex(4, 300) gives "012C".
            return Convert.ToString(value, 16).PadLeft(len, '0').ToUpper();
        }

        /// <summary>
        /// 文字按 GBK 编码成 16 字节的十六进制字段（32 个字符），不足补 0，超出截断
        /// </summary>
        public static string ConverToGBK(string s)
        {
            byte[] bytes = Encoding.GetEncoding("GBK").GetBytes(s);
            // Bytes past the sixteenth are dropped before conversion, and the hex is then padded
            // with '0' to 32 characters.
            int n = Math.Min(bytes.Length, TextFieldBytes);
            return BitConverter.ToString(bytes, 0, n).Replace("-", "").PadRight(TextFieldBytes * 2, '0');
        }

        /// <summary>
        /// 十六进制文本转字节，两个字符一个字节
        /// </summary>
        public static byte[] StrToHexByte(string hex)
        {
            // An odd-length input drops its last character.
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// 字节转大写十六进制文本
        /// </summary>
        public static string ByteToHexStr(byte[] bytes, int offset, int count)
        {
            // BitConverter already emits uppercase digits separated by dashes, and the dashes are
            // removed.
            return BitConverter.ToString(bytes, offset, count).Replace("-", "");
        }
    }
}
