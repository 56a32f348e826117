/*
 * Encrypts and decrypts strings, byte arrays, streams and files with the Rijndael cipher of the
 * Crypt2 component. Each object keeps one Crypt2 instance, and every method sets its algorithm and
 * key again before it encrypts or decrypts. EncryptByte compresses and then encrypts, and
 * DecryptByte decrypts and then inflates; the other methods go through these two, except the V1
 * string pair, which encrypts strings directly. Text takes two shapes: Base64 of the encrypted
 * bytes (V2, the only format EncryptBase64 writes) and one char per byte (Encrypt/Decrypt). The
 * static helpers create a fresh instance per call and move whole files or streams through memory.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Diagnostics;

using Chilkat;

namespace Talnolia.Common
{
	public class CTransEncryption
	{
		/// <summary>
		/// Numeric values are 0, 1 and 2; the alias shares V1's value 1, so both names compare
		/// equal.
		/// </summary>
		public enum EEncryptionVersion:int
		{
			ENCRYPTION_VERSION_UNDEFINED = 0,
			ENCRYPTION_VERSION_V1,
			ENCRYPTION_VERSION_V2,
			// The V1 format under the name the dictionary files' upgrade uses.
			Version069_3010 = ENCRYPTION_VERSION_V1
		}

		#region private member variables
		/// <summary>
		/// Shared by all instance methods; the algorithm and key set on it persist between calls,
		/// but each method sets them again instead of relying on an earlier call.
		/// </summary>
		private Crypt2 ObjCrypt;
		/// <summary>
		/// Set only by DecryptBase64, to the format it last tried; stays UNDEFINED until that
		/// method runs.
		/// </summary>
		private EEncryptionVersion _Version = EEncryptionVersion.ENCRYPTION_VERSION_UNDEFINED;
		#endregion private member variables

		public CTransEncryption()
		{
			ObjCrypt = new Chilkat.Crypt2();
			ObjCrypt.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");

		}

		public EEncryptionVersion Version
		{
			get
			{
				return _Version;
			}
		}

		public byte[] EncryptByte(byte[] pByte)
		{
			try
			{
				// Compression runs before the key is set; DecryptByte reverses the steps in the
				// opposite order.
				byte[] zipbytes = ObjCrypt.CompressBytes(pByte);
				ObjCrypt.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");
				ObjCrypt.CryptAlgorithm= "rijndael";
				char[] characters = new char["YOUR-SECRET-KEY".Length];
				byte[] bytes = new byte[characters.Length];
				characters = "YOUR-SECRET-KEY".ToCharArray();
				int i = 0;
				// Each char of the key literal becomes one byte with the same code, e.g. 'A' (65)
				// gives 65; Convert.ToByte throws OverflowException for any char above 255.
				for(i=0;i<characters.Length;i++)
				{
					bytes[i] = (byte) Convert.ToByte(characters[i]);
				}
				ObjCrypt.SecretKey = bytes;
				return ObjCrypt.EncryptBytes(zipbytes);
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}

		}

		private string DecryptBase64_V1( string pSource)
		{
			try
			{	ObjCrypt.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");
				ObjCrypt.CryptAlgorithm= "rijndael";
				char[] characters = new char["YOUR-SECRET-KEY".Length];
				byte[] bytes = new byte[characters.Length];
				characters = "YOUR-SECRET-KEY".ToCharArray();
				int i = 0;
				for(i=0;i<characters.Length;i++)
				{
					bytes[i] = (byte) Convert.ToByte(characters[i]);
				}
				ObjCrypt.SecretKey = bytes;
				// No inflate step follows, unlike DecryptByte, so V1 text goes through the
				// component's string decryption only.
				return ObjCrypt.DecryptStringENC(pSource);
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}
		}

		private string EncryptBase64_V1( string pSource)
		{
			try
			{	ObjCrypt.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");
				ObjCrypt.CryptAlgorithm= "rijndael";
				char[] characters = new char["YOUR-SECRET-KEY".Length];
				byte[] bytes = new byte[characters.Length];
				characters = "YOUR-SECRET-KEY".ToCharArray();
				int i = 0;
				for(i=0;i<characters.Length;i++)
				{
					bytes[i] = (byte) Convert.ToByte(characters[i]);
				}
				ObjCrypt.SecretKey = bytes;
				return ObjCrypt.EncryptStringENC(pSource);
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}
		}

		private string DecryptBase64_V2( string pSource)
		{
			string oDecrypted = "";
			try
			{
				// Reverse of EncryptBase64_V2: Base64 text to bytes, decrypt and inflate, then
				// UTF-8. Malformed Base64 throws FormatException, which is logged and rethrown.
				byte[] oByteSource = DecryptByte(System.Convert.FromBase64String(pSource));
				oDecrypted = Encoding.UTF8.GetString(oByteSource);
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}
			return oDecrypted;
		}

		/// <summary>
		/// Encrypt and utf8 encode
		/// </summary>
		private string EncryptBase64_V2( string pSource)
		{
			string oEncrypted = "";
			try
			{				
				// V2 pipeline: UTF-8 bytes, compress and encrypt in EncryptByte, then Base64 so
				// the result is plain ASCII text.
				byte[] oSource = Encoding.UTF8.GetBytes(pSource);
				byte[] oEncryptedBytes = EncryptByte(oSource);
				oEncrypted = System.Convert.ToBase64String(oEncryptedBytes);
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}
			return oEncrypted;
		}

		public string DecryptBase64( string Source )
		{
			string ret;
			XmlDocument doctemp = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities; the text is
			// parsed only to check that it is well-formed XML.
			doctemp.XmlResolver = null;
			// Could be either V1 or V2 try V2 first
			try
			{
				// Version is set before each attempt, so callers can read which format produced
				// the returned text.
				_Version = EEncryptionVersion.ENCRYPTION_VERSION_V2;
				ret = DecryptBase64_V2( Source );
				doctemp.LoadXml(ret);
				return ret;
			}
				// Assume parsing the wrong version caused the error
			catch(XmlException)
			{
				// Only an XmlException triggers the V1 retry; a FormatException or cipher
				// exception from the V2 attempt propagates to the caller.
				_Version = EEncryptionVersion.ENCRYPTION_VERSION_V1;
				try
				{
					ret = DecryptBase64_V1( Source );
					doctemp.LoadXml(ret);
					return ret;
				}
				catch(XmlException oException2)
				{
					// When neither format yields XML the method returns null and Version is left
					// at V1.
					ret = null;
					CTransEvents.Log(this, EventLogEntryType.Error,oException2 );
				}
			}
			return ret;
		}

		/// <summary>
		/// 12/2006: Only 2.0 version allowed for encryption
		/// </summary>
		public string EncryptBase64 ( string Source)
		{
			// Always writes the V2 format, which DecryptBase64 tries first.
			return EncryptBase64_V2 ( Source);
		}

		public byte[] DecryptByte(byte[] pByte)
		{
			try
			{	ObjCrypt.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");
				ObjCrypt.CryptAlgorithm= "rijndael";
				char[] characters = new char["YOUR-SECRET-KEY".Length];
				byte[] bytes = new byte[characters.Length];
				characters = "YOUR-SECRET-KEY".ToCharArray();
				int i = 0;
				for(i=0;i<characters.Length;i++)
				{
					bytes[i] = (byte) Convert.ToByte(characters[i]);
				}
				ObjCrypt.SecretKey = bytes;
				byte[] decryptedbytes = ObjCrypt.DecryptBytes(pByte);
				// Inflate must follow decryption, mirroring EncryptByte's compress-then-encrypt
				// order.
				return ObjCrypt.InflateBytes(decryptedbytes);
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}
		}

		public string Encrypt(string pSource)
		{
			try
			{
				string temp;
				// The encrypted bytes become one char each via ConvertBytesToString;
				// Decrypt(string) undoes this with ConvertStringToBytes.
				byte[] encbyte = EncryptByte(Encoding.UTF8.GetBytes(pSource));
				temp = ConvertBytesToString(encbyte);
				return temp;
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}

		}

		public string ConvertBytesToString(byte[] pSource)
		{
			try
			{
				char[] chararr = new char[pSource.Length];
				int i = 0;
				for(i = 0;i<chararr.Length;i++)
				{
					// Maps each byte 0 to 255 to the char with the same code, e.g. 0xE9 to U+00E9,
					// so the string length equals the byte count.
					chararr[i] = (char) pSource[i];
				}
				StringBuilder sbuilder = new StringBuilder();
				sbuilder.Append(chararr);
				return sbuilder.ToString();
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}
		}
		public byte[] ConvertStringToBytes(string pSource)
		{
			try
			{
				char[] chararr = pSource.ToCharArray();
				byte[] bytearr = new byte[chararr.Length];
				for(int i = 0;i<chararr.Length; i++)
				{
					// The cast keeps the low 8 bits, so chars made by ConvertBytesToString
					// round-trip exactly; a char above 255, such as U+0141, becomes 0x41.
					bytearr[i] = (byte) chararr[i];
				}
				return bytearr;
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}
		}

		public string Decrypt(string pSource)
		{
			try
			{
				string tt;
				byte[] encbyte = DecryptByte(ConvertStringToBytes(pSource));
				// Plaintext is decoded as UTF-8 because Encrypt(string) encoded it that way.
				tt = Encoding.UTF8.GetString(encbyte);
				return tt;
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}

		}

		public string Encrypt(byte[] pSource)
		{
			try
			{
				byte[] encbyte = EncryptByte(pSource);
				string temp = ConvertBytesToString(encbyte);
				return temp;
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}
		}

		public string Decrypt(byte[] pSource)
		{
			try
			{
				byte[] encbyte = DecryptByte(pSource);
				// Decrypted bytes are mapped one char per byte, not UTF-8 decoded, so multi-byte
				// UTF-8 text comes back as separate chars.
				string temp = ConvertBytesToString(encbyte);
				return temp;
			}
			catch(Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,oException );
				throw(oException);
			}

		}

		public static Stream DecryptAndLoadFileToStream(string pFileNameWithPath)
		{
			Stream Ret;
			try
			{
				CTransEncryption objE = new CTransEncryption();
				Ret = new MemoryStream();
				FileStream objFS = new FileStream(pFileNameWithPath, FileMode.Open,FileAccess.Read);			
				BinaryReader br = new BinaryReader(objFS);
				// Convert.ToInt32 throws OverflowException for files over int.MaxValue bytes; the
				// whole file is held in memory.
				int s = Convert.ToInt32(objFS.Length);
				byte[] temp = new byte[s];
				br.Read(temp,0,s);
				br.Close();
				objFS.Close();	
				// The file must hold the raw output of EncryptByte, as written by EncryptXmlFile
				// or CreateEncryptedXMLFile.
				byte[] decryptedbytes = objE.DecryptByte(temp);
				Ret.Write(decryptedbytes, 0, decryptedbytes.Length);
				// Rewound so the caller reads the decrypted content from the start.
				Ret.Position = 0;
				return Ret;

			}
			catch(Exception oException)
			{
				CTransEvents.Log(EventLogEntryType.Error,oException );
				throw(oException);
			}
		}

		public static Stream DecryptAndLoadFileToStreamV2(string pFileNameWithPath)
		{
			Stream Ret;
			string strSource = "";
			try
			{
				CTransEncryption objE = new CTransEncryption();

				//read the file as bytes and decrypt them then pass them to the stream. 
				Ret = new MemoryStream();
				FileStream objFS = new FileStream(pFileNameWithPath, FileMode.Open,FileAccess.Read);
				BinaryReader br = new BinaryReader(objFS);
				int s = Convert.ToInt32(objFS.Length);
				byte[] temp = new byte[s];
				br.Read(temp,0,s);
				br.Close();
				objFS.Close();	

				// A V2 file holds Base64 text, so it is read as a string and then decoded from
				// Base64 before decryption.
				strSource = Encoding.UTF8.GetString(temp);

				byte[] oByteSource = objE.DecryptByte(System.Convert.FromBase64String(strSource));
				Ret.Write(oByteSource, 0, oByteSource.Length);
				Ret.Position = 0;
				return Ret;
			}
			catch(Exception oException)
			{
				CTransEvents.Log(EventLogEntryType.Error,oException );
				throw(oException);
			}
		}
		public static void EncryptXmlFile(string pFilePath)
		{
			try
			{
				FileStream objFS1 = new FileStream(pFilePath,FileMode.OpenOrCreate,FileAccess.Read);
				BinaryReader br = new BinaryReader(objFS1);
				int s = Convert.ToInt32(objFS1.Length);
				byte[] temp = new byte[s];
				br.Read(temp,0,s);
				br.Close();
				objFS1.Close();
				CTransEncryption objE = new CTransEncryption();
				// Encryption runs before File.Delete, so an exception here leaves the original
				// file in place.
				byte[] encbytes = objE.EncryptByte(temp);
				File.Delete(pFilePath);

				FileStream objFS2 = new FileStream(pFilePath,FileMode.OpenOrCreate,FileAccess.ReadWrite);
				BinaryWriter bw = new BinaryWriter(objFS2);
				// BinaryWriter.Write(byte[]) writes the bytes with no length prefix, so the file
				// is exactly EncryptByte's output.
				bw.Write(encbytes);
				bw.Close();
				objFS2.Close();
			}
			catch(Exception oException)
			{
				CTransEvents.Log(EventLogEntryType.Error,oException );
				throw(oException);
			}
		}
		public static void CreateEncryptedXMLFile(string pInputString , string pFileNameWithPath)
		{
			try
			{
				CTransEncryption objE = new CTransEncryption();
				byte[] temp = Encoding.UTF8.GetBytes(pInputString);
				byte[] encbytes = objE.EncryptByte(temp);
				// FileMode.Create overwrites an existing file of the same name.
				FileStream objFS = new FileStream(pFileNameWithPath,FileMode.Create,FileAccess.ReadWrite);
				BinaryWriter bw = new BinaryWriter(objFS);
				bw.Write(encbytes);
				bw.Close();
				objFS.Close();
			}
			catch(Exception oException)
			{
				CTransEvents.Log(EventLogEntryType.Error,oException );
				throw(oException);
			}
		}
		public static Stream CreateEncryptedXMLFileStream(Stream pInputStream)
		{
			Stream Ret;
			try
			{
				CTransEncryption objE = new CTransEncryption();
				byte[] temp = new byte[pInputStream.Length];		
				// Reading starts at position 0 wherever the caller left the stream, so the stream
				// must support Length and seeking.
				pInputStream.Position = 0;
				ReadFully(pInputStream, temp);
				byte[] encbytes = objE.EncryptByte(temp);
				Ret = new MemoryStream();
				Ret.Write(encbytes,0,Convert.ToInt32(encbytes.Length));
				Ret.Position = 0;
				return Ret;
			}
			catch(Exception oException)
			{
				CTransEvents.Log(EventLogEntryType.Error,oException );
				throw(oException);
			}
		}

		public static void CreateEncryptedXMLFile(Stream pInputStream, string pFileNameWithPath)
		{
			try
			{
				pInputStream.Position = 0;
				CTransEncryption objE = new CTransEncryption();
				byte[] temp = new byte[pInputStream.Length];		
				ReadFully(pInputStream, temp);
				byte[] encbytes = objE.EncryptByte(temp);
				FileStream objFS = new FileStream(pFileNameWithPath,FileMode.Create,FileAccess.ReadWrite);
				BinaryWriter bw = new BinaryWriter(objFS);
				bw.Write(encbytes);
				bw.Close();
				objFS.Close();
				
			}
			catch(Exception oException)
			{
				CTransEvents.Log(EventLogEntryType.Error,oException );
				throw(oException);
			}
		}

		private static void ReadFully(Stream pStream, byte[] pBuffer)
		{
			int offset = 0;
			// Stream.Read may return fewer bytes than asked, so this loops; a 10-byte buffer might
			// fill as 6 and then 4. At end of stream it stops early and the rest of the buffer
			// stays zero.
			while (offset < pBuffer.Length)
			{
				int n = pStream.Read(pBuffer, offset, pBuffer.Length - offset);
				if (n <= 0)
				{
					break;
				}
				offset += n;
			}
		}

		public static Stream DecryptAndLoadStreamToStream(Stream pEncryptedStream)
		{
			Stream Ret;
			try
			{
				CTransEncryption objE = new CTransEncryption();
				pEncryptedStream.Position = 0;
				Ret = new MemoryStream();
				int s = Convert.ToInt32(pEncryptedStream.Length);
				byte[] temp = new byte[s];
				ReadFully(pEncryptedStream, temp);
				// Reverses CreateEncryptedXMLFileStream and also accepts the bytes written by
				// EncryptXmlFile or CreateEncryptedXMLFile.
				byte[] decryptedbytes = objE.DecryptByte(temp);
				Ret.Write(decryptedbytes, 0, decryptedbytes.Length);
				Ret.Position = 0;
				return Ret;
			}
			catch(Exception oException)
			{
				CTransEvents.Log(EventLogEntryType.Error,oException );
				throw(oException);
			}
		}
	}
}
