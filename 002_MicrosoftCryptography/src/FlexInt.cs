using System;
using System.Numerics;

namespace Microsoft.Cryptography
{
    /// <summary>
    /// Unsigned big integer, read from and written to big-endian bytes, for the RSA calculator.
    /// </summary>
    public class FlexInt
    {
        private readonly BigInteger _value;

        private FlexInt(BigInteger value)
        {
            _value = value;
        }

        /// <summary>
        /// Reads an unsigned big-endian number.
        /// </summary>
        public FlexInt(byte[] bigEndian)
        {
            // BigInteger reads little-endian two's complement: reverse and append a 0 sign byte.
            byte[] littleEndian = new byte[bigEndian.Length + 1];
            for (int i = 0; i < bigEndian.Length; i++)
            {
                littleEndian[i] = bigEndian[bigEndian.Length - 1 - i];
            }
            _value = new BigInteger(littleEndian);
        }

        public FlexInt ModPow(FlexInt exponent, FlexInt modulus)
        {
            return new FlexInt(BigInteger.ModPow(_value, exponent._value, modulus._value));
        }

        /// <summary>
        /// The number as big-endian bytes, without leading zero bytes.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] littleEndian = _value.ToByteArray();
            int length = littleEndian.Length;
            while (length > 1 && littleEndian[length - 1] == 0)
            {
                length--;
            }
            byte[] bigEndian = new byte[length];
            for (int i = 0; i < length; i++)
            {
                bigEndian[i] = littleEndian[length - 1 - i];
            }
            return bigEndian;
        }
    }
}
