// Part of the stand-in for the licence server (see LicenceServer.cs): encrypts an answer so that
// CALDARIX.Functions.CryptFunctions.DecryptAES reads it: Base64 of the IV (16 bytes) and the
// AES-256 cipher (CBC, PKCS7), the key being the SHA256 of the password (here the serial).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SocialMap.Stubs.WebServices
{
    internal static class AnswerCrypter
    {
        public static string encrypt(string text, string password)
        {
            using (Aes aes = Aes.Create())
            {
                aes.KeySize = 256;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (SHA256 sha = SHA256.Create())
                {
                    aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(password));
                }
                aes.GenerateIV();
                using (MemoryStream target = new MemoryStream())
                {
                    target.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(target, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(target.ToArray());
                }
            }
        }
    }
}
