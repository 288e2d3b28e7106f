using System;
using System.Diagnostics;
using System.Security.Cryptography;
using Microsoft.Cryptography.Diagnostics;
using ByteTools = Microsoft.Cryptography.ByteTools;

namespace Microsoft.Cryptography
{
    /// <summary>
    /// Implementation of the .NET RSA class that performs RSA signing and
    /// verification through a managed RSA calculator.
    /// </summary>
    public sealed class RSAManaged : RSABase
    {
        /// <summary>
        /// Null until ImportParameters succeeds; every signing, verifying and exporting path checks
        /// HasValue or Modulus before use.
        /// </summary>
        private RSAParameters? _rsaParams;
        /// <summary>
        /// Built lazily from _rsaParams by CryptoServiceProvider and reset to null on each import,
        /// so it never outlives the key it was built from.
        /// </summary>
        private RSACryptoServiceProvider _rsaCSP;

        public RSAManaged()
        {
            // empty
        }

        public RSAManaged(RSAParameters rsaParameters)
        {
            ImportParameters(rsaParameters);
        }

        /// <summary>
        /// The imported RSA parameters, or null if none have been set.
        /// </summary>
        public RSAParameters? RSAParameters
        {
            get { return _rsaParams; }
        }

        private RSACryptoServiceProvider CryptoServiceProvider
        {
            get
            {
                // Double-checked lock: the outer test skips the lock once built, the inner test
                // stops two threads that both saw null from building two providers.
                if (_rsaCSP == null)
                {
                    lock (this)
                    {
                        if (_rsaCSP == null)
                        {
                            // Reached only when no key was imported; KeyExchangeAlgorithm and
                            // SignatureAlgorithm then throw instead of describing a random key.
                            if (!_rsaParams.HasValue)
                            {
                                throw new System.ArgumentNullException("RSAParameters");
                            }

                            _rsaCSP = new RSACryptoServiceProvider();
                            _rsaCSP.ImportParameters(_rsaParams.Value);
                        }
                    }
                }

                return _rsaCSP;
            }
        }

        /**************************************************************
         * 
         * Not Supported Functions
         * These require raw access to the RSA operation in a fashion
         * that is not possible or practical.
         * 
         ************************************************************/

        /** <summary>
         ** Raw Decryption of the passed in array using the underlying RSA implementation.
         ** </summary>
         ** <remarks>
         ** For RSA this is rgb^D mod N.
         ** Even when the underlying RSA provider' padding mode is one of the modes that supports
         ** both encryption and decryption this is raw access
         ** that does not perform any kind of padding.
         ** </remarks>
         **/
        public override byte[] DecryptValue(byte[] rgb)
        {
            throw new System.NotSupportedException();
        }

        /** <summary>
         ** Raw encryption of the passed in array using the underlying RSA implementation.
         ** </summary>
         ** <remarks>
         ** For RSA this is rgb^E mod N.
         ** This method does not do any padding.
         ** Padding is done in the higher level methods that
         ** use valid padding.
         ** </remarks>
         **/
        public override byte[] EncryptValue(byte[] rgb)
        {
            throw new System.NotSupportedException();
        }

        /**************************************************************
         * 
         * Supported Functions
         * 
         ************************************************************/
        /** <summary>
         ** Get the parameter describing the this AsymmetricAlgorithm instance.
         ** </summary>
         ** <param name="includePrivateParameters"> true for a private key. false for a public key.</param>
         ** <remarks>
         ** If you only <i>recently</i> imported an RSA key with RSAPrivateParameters then
         ** that complete key will be exported.
         ** This could require the private key. Otherwise, what is exported will depend on what
         ** hte underlying implementation supports.  
         ** </remarks>
         **/
        public override RSAParameters ExportParameters(Boolean includePrivateParameters)
        {
            if (!_rsaParams.HasValue)
            {
                throw new System.ArgumentNullException("_rsaParameters");
            }

            // Unreachable through ImportParameters, which rejects a null Modulus, but kept because
            // the nullable struct could hold a default value.
            if (_rsaParams.Value.Modulus == null)
            {
                throw new System.Exception(ErrorText.RSAParamsNotSet);
            }

            if (includePrivateParameters)
                return _rsaParams.Value;
            // The public view keeps only Modulus and Exponent; the stored private fields are
            // returned only when includePrivateParameters is true.
            return new RSAParameters
                       {
                           Modulus = _rsaParams.Value.Modulus,
                           Exponent = _rsaParams.Value.Exponent,
                           D = null,
                           DP = null,
                           DQ = null,
                           InverseQ = null,
                           P = null,
                           Q = null
                       };
        }

        /// <summary>
        /// Import the passed in RSA parameters from an object describing an RSA private/public key pair.
        /// </summary>
        /// <param name="parameters">The passed in RSA parameters.</param>
        public override void ImportParameters(RSAParameters parameters)
        {
            // check for null modulus array
            if (parameters.Modulus == null || parameters.Exponent == null)
            {
                throw new System.Exception(ErrorText.InvalidRSAParams);
            }
            // Only Modulus and Exponent are checked, so a public-only key imports fine and only
            // fails later when SignHash needs the private parts.
            _rsaParams = parameters;
            // Drops any provider built from the previous key so the next property read rebuilds it
            // from these parameters.
            _rsaCSP = null;
        }

        /** <summary>
         ** Frees resources held by the AsymmetricAlgorithm(incressing GC efficiency).
         ** </summary>
         ** <remarks>
         ** Depreciated from .NET 2.0, call Clear.
         ** </remarks>
         **/
        protected override void Dispose(Boolean disposing)
        {
            // do nothing!
        }

        /** <summary>
         ** Does the underlying RSA implementation export a key exchange algorithm?
         ** </summary>
         ** <remarks>
         ** For example, KeyExchangeAlgorithm returns "RSA-PKCS1-KeyEx".
         ** </remarks>
         **/
        public override String KeyExchangeAlgorithm
        {
            get { return CryptoServiceProvider.KeyExchangeAlgorithm; }
        }

        /** <summary>
         ** Does the underlying RSA implementation export a signature  algorithm?
         ** </summary>
         ** <remarks>
         ** For example, SignatureAlgorithm returns "http://www.w3.org/2000/09/xmldsig#rsa-sha1".
         ** </remarks>
         **/
        public override String SignatureAlgorithm
        {
            get { return CryptoServiceProvider.SignatureAlgorithm; }
        }

        /** <summary>
         ** Create a signature over the passed in array using the underlying RSA implementation.
         **
         ** </summary>
         ** <remarks>
         ** <p/>
         ** Encode the hash identifier algorithm OID as DER, hashAlgoId. (For SHA-1, this OID is
         **              <c>{ 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x0E, 0x03, 0x02, 0x1A, 0x05, 0x00, 0x04, 0x14 }
         **              </c>
         **              For PKCS #1 version 2.0, this digest identifier encoding is part of the SignatureDescription. How the
         **              DigestAlgorithmIdentifier is encoded depends on the version of PKCS #1 that is supported.)<br/>
         ** Compute D as the concatenation of hashAlgoId and the message digest of the data to be signed.<br/>
         ** Encode D as described in RFC 2313 section 10.1.2, producing EMSA-PKCS1-v1_5(D).<br/>
         ** Compute s = EMSA-PKCS1-v1_5(D)<sup>d</sup> mod n.<br/>
         ** Output s as the signed data.
         ** </p>
         ** </remarks>
         **/
        public override byte[] SignData(byte[] buffer, Object halg)
        {
            String ha;

            // ha receives the algorithm name that SignHash maps to a DigestInfo header, so the
            // hash and its header always name the same algorithm.
            HashAlgorithm hashAlgorithm = ObjectToHashAlg(halg, out ha);
                // For untrusted callstacks, HashAlgorithm.Create might demand
            // based on the value of the halg argument
            byte[] hash = hashAlgorithm.ComputeHash(buffer);
            return this.SignHash(hash, ha);
        }

        /** <summary>
         ** Create a signature over the passed in array using the underlying RSA implementation
         ** as described on page 12 of rfc2437 N3.3.1.
         ** </summary>
         ** <remarks>
         ** <p/>
         ** Encode the hash identifier algorithm OID as DER, hashAlgoId. (For SHA-1, this OID is
         **              <c>{ 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x0E, 0x03, 0x02, 0x1A, 0x05, 0x00, 0x04, 0x14 }
         **              </c>
         **              For PKCS #1 version 2.0, this digest identifier encoding is part of the SignatureDescription. How the
         **              DigestAlgorithmIdentifier is encoded depends on the version of PKCS #1 that is supported.)<br/>
         ** Compute D as the concatenation of hashAlgoId and the message digest of the data to be signed.<br/>
         ** Encode D as described in RFC 2313 section 10.1.2, producing EMSA-PKCS1-v1_5(D).<br/>
         ** Compute s = EMSA-PKCS1-v1_5(D)<sup>d</sup> mod n.<br/>
         ** Output s as the signed data.
         ** </p>
         ** </remarks>
         **/
        public override byte[] SignHash(byte[] rgbHash, String halg)
        {
            if (rgbHash == null)
            {
                throw new System.ArgumentNullException("rgbHash");
            }

            if (halg == null)
            {
                throw new System.ArgumentNullException("halg");
            }

            if (_rsaParams == null)
            {
                throw new System.Exception(ErrorText.RSAParamsNotSet);
            }

            byte[] headerBytes = this.HashAlgToHeader(halg);

            // check that there is a byte in the header which 
            // is the length of the hash.
            if (rgbHash.Length != headerBytes[headerBytes.Length - 1]) //last byte should == the length
            {
                throw new System.Exception(ErrorText.InvalidHashSize);
            }

            if (_rsaParams.Value.Modulus == null)
            {
                throw new System.Exception(ErrorText.RSAParamsNotSet);
            }

            int keysize = _rsaParams.Value.Modulus.Length;

            // test to see that the hash alg + hash size < key size
            if (keysize < headerBytes.Length + rgbHash.Length + 11)
            {
                throw new System.Exception(ErrorText.RSAKeyTooShort);
            }
            string dummyHashAlg = "";
            ObjectToHashAlg(halg, out dummyHashAlg);
            // Builds the full keysize-byte encoded block that the private-key operation raises to
            // d mod n.
            byte[] paddedBuffer = RSABase.RsaPkcs1Padding(keysize, headerBytes, rgbHash);

            // new custom code using calculator
            RsaCalculator calculator = new RsaCalculator(_rsaParams.Value);
            // The calculator takes its input as an uppercase hex string, two characters per byte.
            string value = ByteTools.ToBinHex(paddedBuffer, "X");

            Stopwatch sw = new Stopwatch();
            sw.Start();

            calculator.DoCrypt(RsaCalculator.KeyType.RsaPrivate, RsaCalculator.RsaDir.Encrypt, value);
            byte[] carray = calculator.BytesOutput;

            sw.Stop();
            LogProvider.LogMessage(LogProvider.LogPriorities.Trace, LogProvider.LogSources.RSA, "SignHash.DoCrypt: {0} ms", sw.ElapsedMilliseconds);

            // pad o/p
            if (carray.Length < keysize)
            {
                byte[] tmp = new byte[keysize];
                System.Array.Copy(carray, 0, tmp, (keysize - carray.Length), carray.Length);
                // Clears the short buffer once its bytes are copied so the intermediate result is
                // not left in memory.
                System.Array.Clear(carray, 0, carray.Length);
                carray = tmp;
            }
            // The padded block embeds the hash; clearing it limits how long it stays in memory
            // after signing.
            System.Array.Clear(paddedBuffer, 0, paddedBuffer.Length);
            return carray;
        }

        /// <summary>
        /// Maps an algorithm name or provider type name to its DigestInfo prefix; a null name is
        /// treated as SHA-1, and any other unknown name throws.
        /// </summary>
        private byte[] HashAlgToHeader(String alg)
        {
            // get the hash raw bytes
            if ((alg == "MD5") || (alg == "System.Security.Cryptography.MD5CryptoServiceProvider"))
            {
                return md5Header;
            }
            if ((alg == null) || (alg == "SHA1") || (alg == "System.Security.Cryptography.SHA1CryptoServiceProvider") || (alg == "System.Security.Cryptography.SHA1Managed"))
            {
                return sha1Header;
            }
            if ((alg == "SHA256") || (alg == "System.Security.Cryptography.SHA256Managed") || (alg == "System.Security.Cryptography.SHA256CryptoServiceProvider"))
            {
                return sha256Header;
            }
            if ((alg == "SHA384") || (alg == "System.Security.Cryptography.SHA384Managed") || (alg == "System.Security.Cryptography.SHA384CryptoServiceProvider"))
            {
                return sha384Header;
            }
            if ((alg == "SHA512") || (alg == "System.Security.Cryptography.SHA512Managed") || (alg == "System.Security.Cryptography.SHA512CryptoServiceProvider"))
            {
                return sha512Header;
            }
            if ((alg == "RIPEMD160") || (alg == "System.Security.Cryptography.RIPEMD160Managed"))
            {
                return ripeMd160Header;
            }

            throw new System.Exception(ErrorText.HashAlgNotSupported);

        }

        /** <summary>
         ** Verify a signature using this AsymmetricAlgorithm instance's underlying RSA implementation.
         ** </summary>
         ** <remarks>
         ** <p/>
         ** Compute the message digest on the passedin parameter buffer using the passedin parameter halg.<br/>
         ** Encode H into the SHA-1 ASN.1 type DigestInfo, using the Distinguished Encoding Rules, producing T.<br/>
         ** Let M be a modulus that is a multiple of 128 bits and that has a length in bytes that is the same
         ** as the length in bytes of the RSA public modulus n.<br/>
         ** Form encryption block EB by concatenating the following octet strings: 01, FF for PS, 00, T.<br/>
         ** Convert the encryption block to a message representative spad.<br/>
         ** Compute s = spad^d mod n.<br/>
         ** Output s as the signed data.
         ** </p>
         ** </remarks>
         **/
        public override Boolean VerifyData(byte[] buffer, Object halg, byte[] signatureData)
        {
            // Any failure, including an unsupported algorithm or bad key, is logged and reported
            // as false, so callers never see an exception from verification.
            try
            {
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                string ha;
                HashAlgorithm hashAlgorithm = ObjectToHashAlg(halg, out ha);

                Stopwatch swHash = new Stopwatch();
                swHash.Start();

                byte[] hash = hashAlgorithm.ComputeHash(buffer);

                swHash.Stop();

                Stopwatch swVerifyHash = new Stopwatch();
                swVerifyHash.Start();

                // halg is passed on unchanged; VerifyHash resolves it to a name again to pick the
                // header.
                Boolean verify = this.VerifyHash(hash, halg, signatureData);

                swVerifyHash.Stop();
                stopwatch.Stop();

                LogProvider.LogMessage(LogProvider.LogPriorities.Trace, LogProvider.LogSources.RSA, "VerifyData: {0} ms", stopwatch.ElapsedMilliseconds);
                LogProvider.LogMessage(LogProvider.LogPriorities.Trace, LogProvider.LogSources.RSA, "GetHash: {0} ms", swHash.ElapsedMilliseconds);
                LogProvider.LogMessage(LogProvider.LogPriorities.Trace, LogProvider.LogSources.RSA, "VerifyHash: {0} ms", swVerifyHash.ElapsedMilliseconds);

                return verify;
            }
            catch (Exception x)
            {
                LogProvider.LogMessage(LogProvider.LogPriorities.Error, LogProvider.LogSources.RSA, "The following exception occurred while verifying data: {0}", x);
                return false;
            }
        }

        public override Boolean VerifyHash(byte[] rgbHash, Object halg, byte[] signatureData)
        {
            try
            {
                if (rgbHash == null)
                    throw new System.ArgumentNullException("rgbHash");
                if (halg == null)
                    throw new System.ArgumentNullException("halg");
                if (signatureData == null)
                    throw new System.ArgumentNullException("signatureData");

                if (_rsaParams == null)
                {
                    throw new System.Exception(ErrorText.RSAParamsNotSet);
                }

                if (_rsaParams.Value.Modulus == null)
                {
                    throw new System.Exception(ErrorText.RSAParamsNotSet);
                }

                int keySize = _rsaParams.Value.Modulus.Length;

                // if the signature passed in is longer than the
                // keysize then strip it down to the same size.

                if (keySize < signatureData.Length)
                {
                    // if the lead bytes are not 0 something is wrong!
                    for (int i = 0; i < signatureData.Length - keySize; i++)
                    {
                        if (signatureData[i] != 0)
                        {
                            throw new System.Security.Cryptography.CryptographicException("invalid signature");
                        }
                    }
                    // we are here only if leading bytes are 0s
                    byte[] result = signatureData;
                    signatureData = new byte[keySize];
                    // Keeps the last keySize bytes, the low-order part of the big-endian value.
                    System.Array.Copy(result, result.Length - keySize, signatureData, 0, keySize);
                }
                // Also rejects signatures shorter than the modulus; they are not left-padded here.
                if (keySize != signatureData.Length)
                {
                    // Caller should know the signature exceeded modulus size
                    // but still have context for why the error occurred.
                    throw new System.Security.Cryptography.CryptographicException("invalid signature");
                }

                // check that there is a byte in the header which
                // is the length of the hash.
                // go get header
                string ha;

                ObjectToHashAlg(halg, out ha);
                byte[] headerBytes = this.HashAlgToHeader(ha);

                // check that the incoming hash is the right size
                if (rgbHash.Length != headerBytes[headerBytes.Length - 1]) //last byte should == the length
                {
                    throw new System.Exception(ErrorText.InvalidHashSize);
                }

                // do the actual decode modular exponentation stuff -> new RSA stuff
                RsaCalculator calculator = new RsaCalculator(_rsaParams.Value);
                string value = ByteTools.ToBinHex(signatureData, "X");

                Stopwatch sw = new Stopwatch();
                sw.Start();

                calculator.DoCrypt(RsaCalculator.KeyType.RsaPublic, RsaCalculator.RsaDir.Decrypt, value);

                sw.Stop();
                LogProvider.LogMessage(LogProvider.LogPriorities.Trace, LogProvider.LogSources.RSA, "VerifyHash.DoCrypt: {0} ms", sw.ElapsedMilliseconds);

                byte[] decrypted = calculator.BytesOutput;

                int olen = decrypted.Length;
                // The decrypted block starts with 00 01, and the calculator drops the leading zero
                // byte, so a valid result is exactly one byte shorter than the key.
                if (olen + 1 != keySize)
                {
                    throw new System.Security.Cryptography.CryptographicException("message too long");
                }
                // Rebuilds the expected encoding from the supplied hash; the check compares it
                // with the decrypted block instead of parsing the block.
                byte[] off = RSABase.RsaPkcs1Padding(keySize, headerBytes, rgbHash);
                // We checked to insure the offsets all lined up okay, so we don't
                // need to check for running past the end of the array.
                for (int i = 1; i < keySize; i++)
                {
                    if (decrypted[i - 1] != off[i])
                    {
                        return false;
                    }
                }
                return true;
            }

            catch (Exception x)
            {
                LogProvider.LogMessage(LogProvider.LogPriorities.Error, LogProvider.LogSources.RSA, "The following exception occurred while verifying data: {0}", x);
                return false;
            }
        }
    }
}
