/*
 * Holds the exception messages as constants, so every RSA class throws with the same wording for
 * the same failure.
 */
namespace Microsoft.Cryptography
{
    /// <summary>
    /// Messages of the exceptions that the RSA classes throw.
    /// </summary>
    internal static class ErrorText
    {
        public const string RSAParamsNotSet = "The RSA parameters have not been set.";
        public const string InvalidHashSize = "The hash size does not match the hash algorithm.";
        public const string InvalidRSAParams = "The RSA parameters need at least a modulus and an exponent.";
        /// <summary>
        /// RsaPkcs1Padding throws this when the key size in bytes is below the DigestInfo header
        /// length plus the hash length plus 11 bytes of padding.
        /// </summary>
        public const string RSAKeyTooShort = "The RSA key is too short for the hash algorithm.";
        public const string HashAlgNotSupported = "The hash algorithm is not supported.";
    }
}
