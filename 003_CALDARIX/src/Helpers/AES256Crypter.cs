using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CALDARIX.Helpers
{
	/// <summary>
	/// Speichert ein DataSet oder eine DataTable als XML verschlüsselt in einer Datei und liest es
	/// wieder: AES-256 (CBC, PKCS7), Schlüssel = SHA256 des Passworts, die Datei beginnt mit dem
	/// zufälligen IV (16 Bytes).
	/// </summary>
	public sealed class AES256Crypter : IDisposable
	{
		private readonly string _file;
		private readonly string _key;

		public AES256Crypter(string file, string key)
		{
			_file = file;
			_key = key;
		}

		/// <summary>
		/// Verschlüsselt das DataSet in die Datei
		/// </summary>
		/// <param name="writeSchema">true: das Schema wird mitgeschrieben, so dass die Spaltentypen beim Lesen bleiben</param>
		public bool encrypt(DataSet data, bool writeSchema)
		{
			using (MemoryStream xml = new MemoryStream())
			{
				data.WriteXml(xml, writeSchema ? XmlWriteMode.WriteSchema : XmlWriteMode.IgnoreSchema);
				return encrypt(xml.ToArray());
			}
		}

		/// <summary>
		/// Verschlüsselt die DataTable in die Datei
		/// </summary>
		public bool encrypt(DataTable data, bool writeSchema)
		{
			using (MemoryStream xml = new MemoryStream())
			{
				data.WriteXml(xml, writeSchema ? XmlWriteMode.WriteSchema : XmlWriteMode.IgnoreSchema);
				return encrypt(xml.ToArray());
			}
		}

		/// <summary>
		/// Das entschlüsselte XML der Datei
		/// </summary>
		/// <returns>null, wenn die Datei fehlt oder nicht mit diesem Schlüssel verschlüsselt ist</returns>
		public Stream decrypt()
		{
			if (!File.Exists(_file))
			{
				return null;
			}
			try
			{
				using (FileStream source = File.OpenRead(_file))
				{
					return decrypt(source, _key);
				}
			}
			catch (CryptographicException ex)
			{
				DebugLogbook.write(ex, _file);
			}
			return null;
		}

		/// <summary>
		/// Die Datei als DataSet mit diesem Namen
		/// </summary>
		/// <returns>null, wie decrypt()</returns>
		public DataSet decrypt(string dataSetName)
		{
			using (Stream xml = decrypt())
			{
				if (xml == null)
				{
					return null;
				}
				DataSet data = new DataSet(dataSetName);
				data.ReadXml(xml);
				return data;
			}
		}

		private bool encrypt(byte[] plain)
		{
			try
			{
				using (Aes aes = createAes(_key))
				{
					aes.GenerateIV();
					using (FileStream target = File.Create(_file))
					{
						target.Write(aes.IV, 0, aes.IV.Length);
						using (CryptoStream crypto = new CryptoStream(target, aes.CreateEncryptor(), CryptoStreamMode.Write))
						{
							crypto.Write(plain, 0, plain.Length);
						}
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				DebugLogbook.write(ex, _file);
			}
			return false;
		}

		/// <summary>
		/// Entschlüsselt IV und Chiffre aus dem Stream in einen MemoryStream an Position 0.
		/// </summary>
		internal static MemoryStream decrypt(Stream source, string key)
		{
			using (Aes aes = createAes(key))
			{
				byte[] iv = new byte[aes.BlockSize / 8];
				if (source.Read(iv, 0, iv.Length) != iv.Length)
				{
					throw new CryptographicException("the data is shorter than the IV");
				}
				aes.IV = iv;
				MemoryStream plain = new MemoryStream();
				using (CryptoStream crypto = new CryptoStream(source, aes.CreateDecryptor(), CryptoStreamMode.Read))
				{
					crypto.CopyTo(plain);
				}
				plain.Position = 0;
				return plain;
			}
		}

		private static Aes createAes(string key)
		{
			Aes aes = Aes.Create();
			aes.KeySize = 256;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			using (SHA256 sha = SHA256.Create())
			{
				aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
			}
			return aes;
		}

		public void Dispose()
		{
		}
	}
}
