using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using CALDARIX.Helpers;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Hashes, AES und Base64. Texte werden als UTF-8 behandelt, Hashes als Hex-Text in
	/// Kleinbuchstaben zurückgegeben.
	/// </summary>
	public static class CryptFunctions
	{
		/// <summary>
		/// MD5 des Textes, z.B. für Passwörter
		/// </summary>
		public static string getMd5Hash(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				return toHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));
			}
		}

		/// <summary>
		/// SHA512 des Textes
		/// </summary>
		public static string EncryptSHA512(string text)
		{
			using (SHA512 sha = SHA512.Create())
			{
				return toHex(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));
			}
		}

		/// <summary>
		/// Entschlüsselt einen AES-256-Text: Base64 von IV (16 Bytes) und Chiffre, Schlüssel = SHA256
		/// des Passworts, wie AES256Crypter.
		/// </summary>
		public static string DecryptAES(string cipher, string key)
		{
			using (MemoryStream source = new MemoryStream(Convert.FromBase64String(cipher)))
			{
				using (Stream plain = AES256Crypter.decrypt(source, key))
				{
					using (StreamReader reader = new StreamReader(plain, Encoding.UTF8))
					{
						return reader.ReadToEnd();
					}
				}
			}
		}

		public static string Base64Decode(string base64)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
		}

		/// <summary>
		/// Schreibt den Base64-Inhalt als Datei
		/// </summary>
		/// <returns>false, wenn der Inhalt kein Base64 ist oder die Datei nicht geschrieben werden kann</returns>
		public static bool convertBase64StringToFile(string base64, string file)
		{
			try
			{
				File.WriteAllBytes(file, Convert.FromBase64String(base64));
				return true;
			}
			catch (Exception ex)
			{
				DebugLogbook.write(ex, file);
			}
			return false;
		}

		public static string convertFileToBase64String(string file)
		{
			return Convert.ToBase64String(File.ReadAllBytes(file));
		}

		/// <summary>
		/// Liest ein Bild aus einem Base64-Text
		/// </summary>
		/// <returns>false, wenn der Text kein Bild enthält</returns>
		public static bool tryConvertBase64StringToImage(string base64, out Image image)
		{
			image = null;
			try
			{
				using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(base64)))
				{
					using (Image read = Image.FromStream(stream))
					{
						// A copy, because an image read from a stream needs the stream as long as it lives.
						image = new Bitmap(read);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				DebugLogbook.write(ex);
			}
			return false;
		}

		static string toHex(byte[] bytes)
		{
			StringBuilder hex = new StringBuilder(bytes.Length * 2);
			foreach (byte b in bytes)
			{
				hex.Append(b.ToString("x2"));
			}
			return hex.ToString();
		}
	}
}
