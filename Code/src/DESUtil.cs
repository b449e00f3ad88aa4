/*
 * Converts strings to and from DES ciphertext written as uppercase hexadecimal. Both directions
 * use the same fixed key and IV, so StringDecder reverses StringEncoder. Text is UTF-8 encoded
 * before encryption and decoded the same way afterwards.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Code
{
    /// <summary>
    /// DES 加解密：机器码与注册码都是 DES(CBC) 加密后的大写十六进制串
    /// </summary>
    public static class DESUtil
    {
        //密钥与初始向量（各 8 字节）
        private static readonly byte[] KEY = Encoding.ASCII.GetBytes("DigKey18");
        /// <summary>
        /// Both arrays are 8 bytes, the DES key and block size; changing either makes strings
        /// produced earlier undecodable.
        /// </summary>
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("DigVec18");

        /// <summary>
        /// 加密，返回十六进制串
        /// </summary>
        public static string StringEncoder(string s)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform encryptor = des.CreateEncryptor(KEY, IV))
            {
                byte[] data = Encoding.UTF8.GetBytes(s);
                // With the provider's default PKCS7 padding, 5 bytes of input give one 8-byte
                // block (16 hex characters), and exactly 8 bytes give 16 bytes (32 characters).
                byte[] result = encryptor.TransformFinalBlock(data, 0, data.Length);
                // BitConverter writes the bytes as pairs like "AB-CD", so the dashes are removed
                // to leave a plain uppercase hex string.
                return BitConverter.ToString(result).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// 解密十六进制串；不是本方法能解开的串（空串、非十六进制、密文不对）返回空串
        /// </summary>
        public static string StringDecder(string s)
        {
            try
            {
                // Two hex characters make one byte, so an odd trailing character is ignored.
                byte[] data = new byte[s.Length / 2];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = Convert.ToByte(s.Substring(i * 2, 2), 16);
                }
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                using (ICryptoTransform decryptor = des.CreateDecryptor(KEY, IV))
                {
                    byte[] result = decryptor.TransformFinalBlock(data, 0, data.Length);
                    return Encoding.UTF8.GetString(result);
                }
            }
            catch
            {
                // Any exception ends here and yields an empty string, including a null input, a
                // non-hex pair or a padding error from a wrong ciphertext.
                return string.Empty;
            }
        }
    }
}
