using System;
using System.IO;
using System.Text;
using System.Globalization;


namespace Microsoft.Cryptography
{
	/// <summary>
	/// Helper routines for byte arrays.
	/// </summary>
	public class ByteTools
	{
		// simple file checksum scheme
		public static uint CalcSum( byte [] bar )
		{
			// Sums every byte; a null array throws from the Length read.
			return CalcSum(bar.Length,bar);
		}

		/// <summary>
		/// Adds the first nin bytes as unsigned values; nin larger than the array length throws
		/// IndexOutOfRange.
		/// </summary>
		public static uint CalcSum( int nin, byte [] bar)
		{
			uint res = 0;
			for (int i=0; i<nin; i++)
			{
				res += bar[i];
			}
			return res;
		}

		public static uint CalcXor( byte [] bar )
		{
			return CalcXor(bar.Length,bar);
		}

		/// <summary>
		/// XORs bytes into four lanes by position modulo 4, then packs lane 0 into the top byte,
		/// e.g. bytes 01 02 03 04 05 give 0x04020304.
		/// </summary>
		public static uint CalcXor( int nin, byte [] bar)
		{
			uint[] res = new uint[4];
			int i;
			for (i=0; i<nin; i++)
			{
				res[i%4] ^= bar[i];
			}
			uint bres = (res[0]<<24) + (res[1]<<16) + (res[2]<<8) + res[3];
			return bres;
		}

		private static string Fmtbyte( byte b )
		{
			string ss = b.ToString("x2");
			return ss;
		}

		// write a byte as a source code array.
		public static string Outfmt(string name,byte[] bar )
		{
			return Outfmt(name,0,bar.Length,bar);
		}

		/// <summary>
		/// Emits a C# array literal of n bytes, 15 per line, followed by a FlexInt declaration
		/// wrapping it. start is never read; output always begins at index 0.
		/// </summary>
		public static string Outfmt(string name,int start,int n,byte[] bar)
		{
			string res = ("byte [] " + name + "_bar = {\n");
			for (int i=0; i<n; i++)
			{
				res += (" 0x" + Fmtbyte(bar[i]) + ",");
				if (i%15 == (15-1))
				{
					res += "\n";
				}
			}
			res += "\n};\n";
			res +=	"FlexInt " + name 
				+ " = new FlexInt(" 
				+ " " + name + "_bar" 
				+	" );";
		
			return res;
		}

		// clean the PEM string
		public static string CleanPemString(string instr)
		{
			string res="";
			for (int i=0; i<instr.Length; i++)
			{
                char c = instr[i];
				if (c=='!')
				{ c = '\n'; }
				res += c;
			}
			return res;
		}


		/** <summary>
		 * Cut a section out of the byte array passed in.
		 * @return  a subset of the passed-in array as a copy.
		 * @param start  the start index in the passed in array to return.
		 * @param n  the number of characters to pick out starting with 
		 *                    the index start.
		 * @param bar  an array of bytes passed in to cut from.
		 * </summary>
		 **/
		public static byte[] CopySection(int start, int n, byte [] bar)
		{
			// Range checks throw ApplicationException instead of the indexer's IndexOutOfRange; a
			// negative n fails when allocating the array.
			if (start+n > bar.Length)
			{
				throw new System.ApplicationException("CutSection out of range to the right");
			}

			if (start < 0)
			{
				throw new System.ApplicationException("CutSection out of range to the left");
			}

			byte[] bor = new byte[n];
			
			for (int i=0;i<n;i++)
			{
				bor[i] = bar[start+i];
			}

			return bor;
		}

		/** <summary>
		 * Reverse a byte array's order. Returns a copy of the array.
		 * </summary>
		 **/
		public static byte[] Reverse(byte[] bar)
		{
			int len = bar.Length;
			byte[] bor = new byte[len];
		
			for (int i=0; i<len; i++)
			{
				bor[i] = bar[len-i-1];
			}
			return bor;
		}

		/** <summary>
		 * Trim out the zeros at the end of a passed in array of bytes
		 * </summary>
		**/
		public static byte[] TrimZerosFromEnd(byte[] bar)
		{
			// An all-zero array ends with i = -1 and yields an empty copy; an empty array returns
			// itself since i equals len = -1.
			int len = bar.Length - 1;
			int i=len;
			for (;i>=0 && bar[i]==0; i--)
			{}

			// No trailing zeros: the input itself is returned, not a copy.
			if (i==len)
			{
				return bar;
			}
		
			byte[] bor = CopySection(0,i+1,bar);

			return bor;
		}

		/** <summary>
		 * Trim out the zeros at the front of a passed in array of bytes.
		 * Returns a copy of the input array.
		 * </summary>
		 **/
		public static byte[] TrimZerosFromFront(byte[] bar)
		{
			if (bar == null)
			{ return null; }
			
			int len = bar.Length-1;
			int i=0;
			for (;i<=len && bar[i]==0; i++)
			{}

			// No leading zeros: the input itself is returned, not a copy, despite the summary.
			if (i==0)
			{
				return bar;
			}

			// An all-zero array leaves i = len + 1, so the copy length is 0 and an empty array
			// results.
			byte[] bor = CopySection(i,len-i+1,bar);

			return bor;
		}

		/** <summary>
		 * Create an array of bytes of size n with all
		 *   bytes set to the specified stuff byte.
		 * </summary>
		 **/
		public static byte[] Stuff(int n,byte stuff )
		{
			byte[] res = new byte[n];
			for (int i=0;i<n;i++)
			{
				res[i] = stuff;
			}
			return res;
		}

		/** <summary>
		 * Create an array of bytes of size n with all bytes set to 0.
		 * </summary>
		 **/
		public static byte[] Zeros(int n)
		{
			return Stuff(n,(byte)0);
		}

		/** <summary>
		 * AddZeros to the array passed in. Returns a copy of the input array.
		 * </summary>
		 **/
		public static byte[] AddZeros(byte[] bar,int nAdd)
		{
			byte [] res = new byte[bar.Length+nAdd];
			for (int i=0; i<res.Length; i++)
			{
				byte rb = (byte)0;
				if (i<bar.Length)
				{
					rb = bar[i];
				}
				res[i] = rb;
			}
			return res;
		}

		/** <summary>
		 ** Pad an array to a certain length with a stuff character. If the
		 ** array passed in is longer than the size passed in return the original
		 ** passed-in array.
		 ** </summary>
		 **/
		public static byte[] PadTo(int n,byte stuff, byte[] bar)
		{
			int nz = n-bar.Length;
			// Also returns the original when it is already exactly n long, so the result may alias
			// the input.
			if (nz <= 0)
			{
				return bar;
			}

			// set up a destination array of size n of all stuff bytes
			byte[] res = new byte[n]; 

			// copy the stuff over
			for (int i=0; i<bar.Length; i++)
			{
				res[i] = bar[i];
			}
			
			// stuff in the extra bits
			for (int i=bar.Length; i<n; i++)
			{
				res[i] = stuff;
			}

			return res;
		}

		/** <summary>
		 ** If the length of the passed in array is greater then n then 
		 ** split out of a two byte var and return. If the array length is
		 ** less than or equal to n it returns bor1 as the passed-in array
		 ** and bor2 as null. Otherwise both parts are copies, so
		 ** the passed in array is preserved.
		 ** </summary>
		 **/
		public static void SplitOutBytes(byte[] bar,int n,out byte[] bor1, out byte[] bor2)
		{
			int len = bar.Length;
			// special case where the array length <= n
			if (n >= len)
			{
				bor1 = bar;
				bor2 = null;
				return;
			}

			// regular case
			int l1 = n;
			int l2 = len-n;
			bor1 = CopySection(0,l1,bar);
			bor2 = CopySection(l1,l2,bar);
			return;
		}

		/** <summary>
		 * convert byte array to a string rep in hex with no spaces
		 * </summary>
		 **/
		public static String ToBinHex(byte[] bar,String fmt)
		{
			String res = "";
			for (int i=0; i<bar.Length; i++)
			{
				// With "X" or "x" a byte below 0x10 gives one digit, e.g. 0x0A gives "A", so it is
				// padded to "0A" to keep two characters per byte.
				string hex_value=bar[i].ToString(fmt);
			
				// PAD TO 2 CHARS
				if(hex_value.Length<2)
				{
					hex_value="0"+hex_value; 

				}

				res += hex_value;
			}
			return res;
		}

		/** <summary>
		 ** convert a string rep in hex with no spaces to a byte array. 
		 ** </summary>
		 **/
		public static byte[] FromBinHex(String s)
		{
			// An odd trailing character is ignored; "ABC" gives one byte, 0xAB.
			int n = s.Length/2;
			byte[] b = new byte[n];
			for (int i=0; i<n; i++)
			{
				String ss = s.Substring(i*2,2);
				byte res = Byte.Parse(ss,NumberStyles.AllowHexSpecifier);
				b[i] = res;
			}

			return b;
		}

		public static Boolean IsEq(byte[] b1, byte[] b2)
		{
			// Same reference, including both null, counts as equal; one null and one non-null
			// throws at Length.
			if (b1 == b2)
			{
				return true;
			}

			if (b1.Length != b2.Length)
			{
				return false;
			}

			for (int i=0; i<b1.Length; i++)
			{
				if (b1[i] != b2[i])
				{
					return false;
				}
			}
			return true;
		}

		public static char[] CvtToChr(byte[] bar)
		{
			if (bar == null)
			{ return null; }
			char[] cres = new char[bar.Length];
			for (int i=0; i<bar.Length; i++)
			{
				cres[i] = (char)bar[i];
			}
			return cres;
		}

		public static String CvtToStr(byte[] bar)
		{
			String t = new System.Text.ASCIIEncoding().GetString(bar);
			return t;
		}

		// writes a byte array to a file.
		public static int WriteFile(string fname,byte[] bar)
		{
			FileStream f = File.OpenWrite(fname);
			f.SetLength(0);

			BinaryWriter binwriter = new BinaryWriter(f);
			binwriter.Write(bar);
			binwriter.Close();
			f.Close();

			return (0);
		}

		/** <summary>
		 ** Convert an byte array to another byte array where every other
		 ** byte is a 0 byte. Used when you read ascii and want the ascii interpreted
		 ** as big-endian.
		 ** </summary>
		 **/
		public static byte[] UnicodeBytes(byte[] bees)
		{
			// An empty input yields null instead of an empty array.
			int len = bees.Length*2;
			if (len <= 0)
			{
				return null;
			}
			byte[] bar = new byte[len];
			for (int i=0; i<bees.Length; i++)
			{
				// Odd positions stay zero, e.g. "AB" gives 41 00 42 00.
				bar[i*2] = bees[i];
			}
			return bar;
		}

		/** <summary>
		 ** Convert a string into a byte array where every other character
		 ** in the byte array is zero. This is a convienience function for
		 ** utf-16 conversion used to read input messages in utf-16
		 ** from a big endian ascii source.
		 ** </summary>
		 **/
		public static byte[] UnicodeBytes(String msg)
		{
			// first convert to an ascii array
			ASCIIEncoding asciiEncoding = new ASCIIEncoding();
			// Characters outside ASCII are replaced by the encoder's fallback before widening.
			byte[] bob = asciiEncoding.GetBytes(msg);
	
			return UnicodeBytes(bob);
		}

		/** <summary>
		 ** Concatinate two arrays.
		 ** </summary>
		 **/
		public static byte[] Concatinate(byte[] bar1, byte[] bar2)
		{
			if (bar1 == null && bar2 == null)
			{
				return null;
			}

			// With one array null the other is returned as is, not copied, so the result can alias
			// an input.
			if (bar1 == null)
			{
				return bar2;
			}
			
			if (bar2 == null)
			{
				return bar1;
			}

			byte[] bar = new byte[bar1.Length + bar2.Length];

			for (int i=0; i<bar1.Length; i++)
			{
				bar[i] = bar1[i];
			}

			for (int i=0; i<bar2.Length; i++)
			{
				bar[i+bar1.Length] = bar2[i];
			}

			return bar;
		}

		/** <summary>
		 * Compare two byte arrays.
		 * </summary>
		 **/
		public static Boolean AreEqual(byte[] bar1, byte[] bar2)
		{
			// Unlike IsEq, a null array in either place throws here.
			if (bar1.Length != bar2.Length)
			{
				return false;
			}
			for (int i=0 ; i<bar1.Length ; i++)
			{
				if (bar1[i] != bar2[i])
				{
					return false;
				}
			}
			return true;
		}

	}
}
