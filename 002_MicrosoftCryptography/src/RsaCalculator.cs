using System;
using System.Security.Cryptography;
using System.Text;
using System.Diagnostics;
using Microsoft.Cryptography.Diagnostics;

namespace Microsoft.Cryptography
{
    class RsaCalculator
    {
        #region Rsa Keys

        /// <summary>
        /// Enumeration for key types -- RSA private/public key 
        /// </summary>
        public enum KeyType
        {
            RsaPublic = 0,
            RsaPrivate = 1
        }

        /// <summary>
        /// Enumeration for direction of calculation RSA encryption/decryption
        /// </summary>
        public enum RsaDir
        {
            Encrypt = 0,
            Decrypt = 1
        }

        private RSAParameters _rsaParams;
        public byte[] _bytesInput;
        public byte[] _bytesOutput;
        #endregion
        #region Constructor

        public RsaCalculator()
        {
        } 

        public RsaCalculator(RSAParameters rsaParams)
        {
            AddRsaParamters(rsaParams);
        }

        #endregion

        #region Public Properties

        public RSAParameters RsaParams
        {
            get { return _rsaParams; }
            set { _rsaParams = value; }
        }

        #endregion

        #region Public Bytes public read-only properties

        /// <summary>
        /// Bytes Input into DoCrypt -- read-only property
        /// </summary>
        public byte[] BytesInput
        {
            get { return this._bytesInput; }
        }

        /// <summary>
        /// Bytes Output from DoCrypt -- read-only propert
        /// </summary>
        public byte[] BytesOutput
        {
            get { return this._bytesOutput; }
        }

        #endregion

        #region Public methods

        public void AddRsaParamters(RSAParameters rsaParams)
        {
            this._rsaParams = rsaParams;
        }

        /// <summary>
        /// DocCrypt performs a encryption/decryption using the private key or public key
        /// </summary>
        /// <param name="keytyp">private or public key</param>
        /// <param name="dir">encrption or decryption</param>
        /// <param name="msg">string containing message</param>
        public string DoCrypt(KeyType keytyp, RsaDir dir, string msg)
        {
            string msgOut;

            // Check for key type and dispatch to appropriate method

            if (keytyp == KeyType.RsaPrivate)
            {
                msgOut = this.DoCryptPri(dir, msg);
            }
            else
            {
                msgOut = this.DoCryptPub(dir, msg);
            }
            return msgOut;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// DoCryptPri performs a encryption/decryption using the private key
        /// </summary>
        /// <param name="dir">encrption or decryption</param>
        /// <param name="msg">string containing message</param>

        public string DoCryptPri(RsaDir dir, string msg)
        {
            // Get bytes from HEX string
            _bytesInput = ByteTools.FromBinHex(msg);

            FlexInt messageBigInt = new FlexInt(_bytesInput);
            FlexInt modulusBigInt = new FlexInt(_rsaParams.Modulus);
            FlexInt privateBigInt = new FlexInt(_rsaParams.D);

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            FlexInt finalBigInt = messageBigInt.ModPow(privateBigInt, modulusBigInt);
            stopWatch.Stop();
            LogProvider.LogMessage(LogProvider.LogPriorities.Debug, LogProvider.LogSources.RsaCalculator,
                $"DoCryptPri.ModPow: {stopWatch.ElapsedMilliseconds} ms");

            _bytesOutput = finalBigInt.GetBytes();
            _bytesOutput = SlideForwardFromZeroByte(_bytesOutput);

            // remove padding block (02, random bytes, 00 separator) added at encryption
            if (dir == RsaDir.Decrypt && _bytesOutput.Length > 0 && _bytesOutput[0] == 2)
            {
                int sep = Array.IndexOf(_bytesOutput, (byte)0);
                if (sep > 0)
                {
                    byte[] msgBytes = new byte[_bytesOutput.Length - sep - 1];
                    Array.Copy(_bytesOutput, sep + 1, msgBytes, 0, msgBytes.Length);
                    _bytesOutput = msgBytes;
                }
            }

            string msgOut;
            if (dir == RsaDir.Encrypt)
            {
                msgOut = ByteTools.ToBinHex(_bytesOutput, "X");
            }
            else
            {
                msgOut = new ASCIIEncoding().GetString(_bytesOutput);
            }

            return msgOut;
        }
        
        /// <summary>
        /// DoCryptPub performs a encryption/decryption using the public key
        /// </summary>
        /// <param name="dir">encrption or decryption</param>
        /// <param name="msg">OLAP encrypted string or hex string</param>

        public string DoCryptPub(RsaDir dir, string msg)
        {
            // decryption is from hex string to ASCII
            // encryption is from ASCII to hex string

            if (dir == RsaDir.Decrypt)
            {
                _bytesInput = ByteTools.FromBinHex(msg);
            }
            else
            {
                // ascii - bytewise
                _bytesInput = new ASCIIEncoding().GetBytes(msg);
            }

            // pad the modulous; a message too long for the padding is refused
            if (dir == RsaDir.Encrypt)
            {
                _bytesInput = RSApadding(_rsaParams.Modulus.Length, _bytesInput);
            }

            // Convert to BigInt for raw EXPONENTIATION and MOD operation

            FlexInt messageBigInt = new FlexInt(_bytesInput);
            FlexInt modulusBigInt = new FlexInt(_rsaParams.Modulus);
            FlexInt publicBigInt = new FlexInt(_rsaParams.Exponent);

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            FlexInt finalBigInt = messageBigInt.ModPow(publicBigInt, modulusBigInt);
            stopWatch.Stop();
            LogProvider.LogMessage(LogProvider.LogPriorities.Debug, LogProvider.LogSources.RsaCalculator,
                $"DoCryptPub.ModPow: {stopWatch.ElapsedMilliseconds} ms");

            // Get back the padded message
            _bytesOutput = finalBigInt.GetBytes();

            // Convert to UNICODE
            string msgPadded = new UnicodeEncoding().GetString(_bytesOutput);

            string msgOut;

            if (dir == RsaDir.Encrypt)
            {
                msgOut = ByteTools.ToBinHex(_bytesOutput, "X");
            }
            else
            {
                msgOut = new ASCIIEncoding().GetString(_bytesOutput);
            }

            return msgOut;
        }

        /// <summary>
        /// RSApadding pads the modulou with random bytes
        /// </summary>
        /// <param name="nneed">length of the padded block</param>
        /// <param name="bar">bytes input</param>
		
        public byte[] RSApadding(int nneed, byte[] bar)
        {
            int npad = nneed - 3 - bar.Length;
            if (npad < 8)
            {
                throw new ApplicationException("Data too long for OLAP padding");
            }
            byte[] bout = new byte[nneed];
            int nout = 0;
            bout[nout++] = 0;
            bout[nout++] = 2;
            using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < npad; i++)
                {
                    byte[] bran = new byte[1];
                    byte bv = 0;
                    while (bv <= 0x06)
                    {
                        rnd.GetBytes(bran);
                        bv = bran[0];
                    }
                    bout[nout++] = bv;
                }
            }
            bout[nout++] = 0;
            for (int i = 0; i < bar.Length; i++)
            {
                bout[nout++] = bar[i];
            }
            return bout;
        }

        /// <summary>
        /// OLAP does not success padding -- we do at this level
        /// </summary>
        /// <param name="bar">bytes with leading zero bytes</param>

        public byte[] SlideForwardFromZeroByte(byte[] bar)
        {
            int lft = 0;
            int ndx;
            for (ndx = 0; ndx < bar.Length; ndx++)
            {
                if (bar[ndx] != 0x00)
                {
                    break;
                }
                lft = lft + 1;
            }
            byte[] barOut = new byte[bar.Length - lft];
            Array.Copy(bar, lft, barOut, 0, barOut.Length);
            return barOut;
        }
        #endregion
    }
}
