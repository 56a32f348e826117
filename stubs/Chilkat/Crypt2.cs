// Stand-in for the Chilkat Crypt2 component, which can't be had here. Only the members the project calls:
// deflate compression and AES ("rijndael", CBC, zero IV, PKCS7, the key padded with zeros to 16/24/32 bytes).
// It agrees with itself only; files encrypted by the real component can't be read with it.
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace Chilkat
{
	public class Crypt2
	{
		private byte[] _SecretKey = new byte[16];

		public string CryptAlgorithm { get; set; } = "rijndael";
		public string Charset { get; set; } = "utf-8";
		public string EncodingMode { get; set; } = "base64";

		public byte[] SecretKey
		{
			get { return _SecretKey; }
			set
			{
				int length = value.Length <= 16 ? 16 : value.Length <= 24 ? 24 : 32;
				_SecretKey = new byte[length];
				Array.Copy(value, _SecretKey, Math.Min(value.Length, length));
			}
		}

		public bool UnlockComponent(string unlockCode)
		{
			return true;
		}

		public byte[] CompressBytes(byte[] data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress))
				{
					deflate.Write(data, 0, data.Length);
				}
				return output.ToArray();
			}
		}

		/// <summary>Returns an empty array when the data is not deflate data.</summary>
		public byte[] InflateBytes(byte[] data)
		{
			try
			{
				using (DeflateStream inflate = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
				using (MemoryStream output = new MemoryStream())
				{
					inflate.CopyTo(output);
					return output.ToArray();
				}
			}
			catch (Exception)
			{
				return new byte[0];
			}
		}

		public byte[] EncryptBytes(byte[] data)
		{
			using (Aes aes = CreateAes())
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				return encryptor.TransformFinalBlock(data, 0, data.Length);
			}
		}

		/// <summary>Returns an empty array when the data was not encrypted with this key.</summary>
		public byte[] DecryptBytes(byte[] data)
		{
			try
			{
				using (Aes aes = CreateAes())
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					return decryptor.TransformFinalBlock(data, 0, data.Length);
				}
			}
			catch (Exception)
			{
				return new byte[0];
			}
		}

		public string EncryptStringENC(string text)
		{
			byte[] encrypted = EncryptBytes(GetCharsetEncoding().GetBytes(text));
			if (EncodingMode.Equals("hex", StringComparison.OrdinalIgnoreCase))
			{
				return BitConverter.ToString(encrypted).Replace("-", "");
			}
			return Convert.ToBase64String(encrypted);
		}

		/// <summary>Returns an empty string when the text is not in the encoding mode or not encrypted with this key.</summary>
		public string DecryptStringENC(string encoded)
		{
			try
			{
				byte[] encrypted;
				if (EncodingMode.Equals("hex", StringComparison.OrdinalIgnoreCase))
				{
					encrypted = new byte[encoded.Length / 2];
					for (int i = 0; i < encrypted.Length; i++)
					{
						encrypted[i] = Convert.ToByte(encoded.Substring(i * 2, 2), 16);
					}
				}
				else
				{
					encrypted = Convert.FromBase64String(encoded);
				}
				return GetCharsetEncoding().GetString(DecryptBytes(encrypted));
			}
			catch (Exception)
			{
				return "";
			}
		}

		private Aes CreateAes()
		{
			if (!CryptAlgorithm.Equals("rijndael", StringComparison.OrdinalIgnoreCase) && !CryptAlgorithm.Equals("aes", StringComparison.OrdinalIgnoreCase))
			{
				throw new NotSupportedException("Crypt algorithm " + CryptAlgorithm);
			}
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = _SecretKey;
			aes.IV = new byte[16];
			return aes;
		}

		private Encoding GetCharsetEncoding()
		{
			switch (Charset.ToLowerInvariant())
			{
				case "unicode":
				case "utf-16":
					return Encoding.Unicode;
				default:
					return Encoding.UTF8;
			}
		}
	}
}
