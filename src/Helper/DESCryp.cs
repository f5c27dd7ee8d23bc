/*
 * Encrypts strings with DES and reverses the process. Text goes to UTF-8 bytes, through a
 * CryptoStream, and out as Base64; Decrypt runs the same chain backwards. Both methods build their
 * cipher through CreateDes, so both sides must be given the same key string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TradingSysUI.Helper
{
    /// <summary>
    /// DES over UTF-8 text with Base64 output; the key serves as key and IV. The service protocol
    /// and the cached quote files use it.
    /// </summary>
    public static class DESCryp
    {
        public static string key = "TrdSys01";

        public static string Encrypt(string text, string key)
        {
            using (DESCryptoServiceProvider des = CreateDes(key))
            using (MemoryStream ms = new MemoryStream())
            {
                // The CryptoStream is disposed before ms.ToArray because disposing flushes the
                // final padded block; reading the buffer inside this using block would lose that
                // block.
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string text, string key)
        {
            using (DESCryptoServiceProvider des = CreateDes(key))
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Convert.FromBase64String(text);
                    cs.Write(data, 0, data.Length);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private static DESCryptoServiceProvider CreateDes(string key)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // DES needs exactly 8 key bytes. A key shorter than 8 characters throws in Substring,
            // and 8 characters that encode to more than 8 UTF-8 bytes are rejected by the Key
            // setter.
            des.Key = Encoding.UTF8.GetBytes(key.Substring(0, 8));
            des.IV = des.Key;
            return des;
        }
    }
}
