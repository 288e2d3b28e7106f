/*
 * Checks RSAManaged against itself, against tampering and against the framework's
 * RSACryptoServiceProvider. Each test gets a new 1024-bit key pair from NewKey, signs the shared
 * Data bytes with a named hash and asserts what VerifyData returns.
 */
using System.Security.Cryptography;
using System.Text;
using Microsoft.Cryptography;
using Xunit;

namespace SocialMap.Tests.Cryptography
{
    public class RSAManagedTests
    {
        static readonly byte[] Data = Encoding.UTF8.GetBytes("SocialMap licence response");

        /// <summary>
        /// Each call generates a new key pair and exports it with its private parts. Two calls
        /// therefore give unrelated keys, which the other-key check relies on.
        /// </summary>
        static RSAParameters NewKey()
        {
            using (RSACryptoServiceProvider csp = new RSACryptoServiceProvider(1024))
            {
                return csp.ExportParameters(true);
            }
        }

        [Fact]
        public void SignsAndVerifiesWithImportedKey()
        {
            RSAManaged rsa = new RSAManaged(NewKey());
            byte[] signature = rsa.SignData(Data, "SHA1");

            Assert.True(rsa.VerifyData(Data, "SHA1", signature));
        }

        [Fact]
        public void ChangedDataOrSignatureOrOtherKeyFails()
        {
            RSAParameters key = NewKey();
            RSAManaged rsa = new RSAManaged(key);
            byte[] signature = rsa.SignData(Data, "SHA256");

            byte[] changedData = (byte[])Data.Clone();
            // Flipping the lowest bit of a single byte is the smallest possible change, and
            // verification must still fail.
            changedData[3] ^= 1;
            Assert.False(rsa.VerifyData(changedData, "SHA256", signature));

            byte[] changedSignature = (byte[])signature.Clone();
            changedSignature[10] ^= 1;
            Assert.False(rsa.VerifyData(Data, "SHA256", changedSignature));

            // This key is new and unrelated, so a signature made with the first key must not
            // verify under it.
            RSAManaged other = new RSAManaged(NewKey());
            Assert.False(other.VerifyData(Data, "SHA256", signature));
        }

        [Fact]
        public void InteroperatesWithFrameworkProvider()
        {
            RSAParameters key = NewKey();
            RSAManaged managed = new RSAManaged(key);
            using (RSACryptoServiceProvider csp = new RSACryptoServiceProvider())
            {
                csp.ImportParameters(key);

                byte[] managedSignature = managed.SignData(Data, "SHA1");
                Assert.True(csp.VerifyData(Data, "SHA1", managedSignature));

                byte[] cspSignature = csp.SignData(Data, "SHA1");
                // The framework provider signs with deterministic PKCS#1 v1.5 padding. Equal bytes
                // show that RSAManaged computes the very same signature from the same key and
                // hash.
                Assert.Equal(cspSignature, managedSignature);
                Assert.True(managed.VerifyData(Data, "SHA1", cspSignature));
            }
        }

        [Fact]
        public void VerifiesWithExportedPublicKey()
        {
            RSAParameters key = NewKey();
            RSAManaged signer = new RSAManaged(key);
            // Exporting with false gives the public parameters only, so a passing check shows that
            // verifying needs no private values.
            RSAManaged verifier = new RSAManaged(signer.ExportParameters(false));
            byte[] signature = signer.SignData(Data, "SHA1");

            Assert.True(verifier.VerifyData(Data, "SHA1", signature));
        }
    }
}
