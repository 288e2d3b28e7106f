using System;
using System.Security.Cryptography;

namespace Microsoft.Cryptography
{
    /// <summary>
    /// Base of the managed RSA implementations: the signing and verifying members that take the
    /// hash algorithm as an object (name, type or instance), the DigestInfo headers and the
    /// EMSA-PKCS1-v1_5 padding.
    /// </summary>
    public abstract class RSABase : RSA
    {
        #region DigestInfo headers

        // DER encoded DigestInfo prefixes (RFC 3447 9.2); the last byte is the length of the hash.
        protected static readonly byte[] md5Header = { 0x30, 0x20, 0x30, 0x0C, 0x06, 0x08, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x02, 0x05, 0x05, 0x00, 0x04, 0x10 };
        protected static readonly byte[] sha1Header = { 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x0E, 0x03, 0x02, 0x1A, 0x05, 0x00, 0x04, 0x14 };
        protected static readonly byte[] sha256Header = { 0x30, 0x31, 0x30, 0x0D, 0x06, 0x09, 0x60, 0x86, 0x48, 0x01, 0x65, 0x03, 0x04, 0x02, 0x01, 0x05, 0x00, 0x04, 0x20 };
        protected static readonly byte[] sha384Header = { 0x30, 0x41, 0x30, 0x0D, 0x06, 0x09, 0x60, 0x86, 0x48, 0x01, 0x65, 0x03, 0x04, 0x02, 0x02, 0x05, 0x00, 0x04, 0x30 };
        protected static readonly byte[] sha512Header = { 0x30, 0x51, 0x30, 0x0D, 0x06, 0x09, 0x60, 0x86, 0x48, 0x01, 0x65, 0x03, 0x04, 0x02, 0x03, 0x05, 0x00, 0x04, 0x40 };
        protected static readonly byte[] ripeMd160Header = { 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x24, 0x03, 0x02, 0x01, 0x05, 0x00, 0x04, 0x14 };

        #endregion

        #region Signing and verifying

        public abstract byte[] SignData(byte[] buffer, Object halg);

        public abstract byte[] SignHash(byte[] rgbHash, String halg);

        public abstract Boolean VerifyData(byte[] buffer, Object halg, byte[] signatureData);

        public abstract Boolean VerifyHash(byte[] rgbHash, Object halg, byte[] signatureData);

        #endregion

        #region Helpers

        /// <summary>
        /// Creates the hash algorithm that halg names (a name, a HashAlgorithm type or instance)
        /// and gives its short name (MD5, SHA1, SHA256, SHA384, SHA512, RIPEMD160).
        /// </summary>
        protected HashAlgorithm ObjectToHashAlg(Object halg, out String algName)
        {
            HashAlgorithm hashAlgorithm;

            if (halg == null)
            {
                hashAlgorithm = SHA1.Create();
            }
            else if (halg is String)
            {
                hashAlgorithm = HashAlgorithm.Create((String)halg);
            }
            else if (halg is HashAlgorithm)
            {
                hashAlgorithm = (HashAlgorithm)halg;
            }
            else if (halg is Type && typeof(HashAlgorithm).IsAssignableFrom((Type)halg))
            {
                hashAlgorithm = (HashAlgorithm)Activator.CreateInstance((Type)halg);
            }
            else
            {
                hashAlgorithm = null;
            }

            if (hashAlgorithm is MD5) algName = "MD5";
            else if (hashAlgorithm is SHA1) algName = "SHA1";
            else if (hashAlgorithm is SHA256) algName = "SHA256";
            else if (hashAlgorithm is SHA384) algName = "SHA384";
            else if (hashAlgorithm is SHA512) algName = "SHA512";
            else if (hashAlgorithm is RIPEMD160) algName = "RIPEMD160";
            else throw new ArgumentException(ErrorText.HashAlgNotSupported, "halg");

            return hashAlgorithm;
        }

        /// <summary>
        /// EMSA-PKCS1-v1_5 encoding of a hash: 00 01 FF .. FF 00 DigestInfo-header hash, keySize bytes.
        /// </summary>
        public static byte[] RsaPkcs1Padding(int keySize, byte[] digestInfoHeader, byte[] hash)
        {
            int dataLength = digestInfoHeader.Length + hash.Length;
            if (keySize < dataLength + 11)
            {
                throw new CryptographicException(ErrorText.RSAKeyTooShort);
            }

            byte[] block = new byte[keySize];
            block[0] = 0x00;
            block[1] = 0x01;
            int paddingEnd = keySize - dataLength - 1;
            for (int i = 2; i < paddingEnd; i++)
            {
                block[i] = 0xFF;
            }
            block[paddingEnd] = 0x00;
            Array.Copy(digestInfoHeader, 0, block, paddingEnd + 1, digestInfoHeader.Length);
            Array.Copy(hash, 0, block, paddingEnd + 1 + digestInfoHeader.Length, hash.Length);
            return block;
        }

        #endregion
    }
}
