using System;
using System.Security.Cryptography;
using System.Text;

namespace TDMSLibrary2DSoC
{
    /// <summary>
    /// Encrypts passwords before they are sent to the database. The same text always gives the
    /// same output, so the stored procedures compare the stored and the sent forms.
    /// </summary>
    public class CryptoEngine
    {
        private const string Passphrase = "TDM Scheduler 2D SoC";

        /// <summary>AES-256 in CBC mode with a key and IV derived from the passphrase, as Base64.</summary>
        public string KeyEncrypt(string text)
        {
            using (var sha = SHA256.Create())
            using (var aes = Aes.Create())
            {
                byte[] key = sha.ComputeHash(Encoding.UTF8.GetBytes(Passphrase));
                aes.Key = key;
                aes.IV = CopyIV(sha.ComputeHash(key));
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }

        private static byte[] CopyIV(byte[] hash)
        {
            byte[] iv = new byte[16];
            Array.Copy(hash, iv, 16);
            return iv;
        }
    }
}
