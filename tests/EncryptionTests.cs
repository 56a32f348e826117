/*
 * Round-trips strings, bytes, files and streams through CTransEncryption and checks the version it
 * reports after decrypting. Older V1 text must still decrypt and report V1, and input not made
 * with its key must give null. One test puts a second copy of the cipher type, found by reflection
 * in the ALI assembly, through the same string and file round trip with characters above 255.
 */
using System.IO;
using System.Reflection;
using System.Text;
using Talnolia.Common;
using Xunit;

namespace Talnolia.Tests
{
	public class EncryptionTests
	{
		[Fact]
		public void StringsRoundTripAsVersion2()
		{
			CTransEncryption encryption = new CTransEncryption();
			string encrypted = encryption.EncryptBase64("<a>é</a>");
			Assert.Equal("<a>é</a>", encryption.DecryptBase64(encrypted));
			// Read after DecryptBase64, so it reports the format of the text just decrypted.
			Assert.Equal(CTransEncryption.EEncryptionVersion.ENCRYPTION_VERSION_V2, encryption.Version);
		}

		[Fact]
		public void BytesAndFilesRoundTrip()
		{
			CTransEncryption encryption = new CTransEncryption();
			byte[] data = Encoding.UTF8.GetBytes("<Talnolia><SourceLanguage>0x0409</SourceLanguage></Talnolia>");
			byte[] encrypted = encryption.EncryptByte(data);
			// Inequality shows only that the bytes changed, not how.
			Assert.NotEqual(data, encrypted);
			Assert.Equal(data, encryption.DecryptByte(encrypted));

			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			// The file is written from a stream, read back decrypted and deleted at the end.
			CTransEncryption.CreateEncryptedXMLFile(new MemoryStream(data), path);
			Assert.NotEqual(data, File.ReadAllBytes(path));
			Assert.Equal(data, ((MemoryStream)CTransEncryption.DecryptAndLoadFileToStream(path)).ToArray());
			File.Delete(path);
		}

		[Fact]
		public void StreamJustWrittenIsEncryptedWhole()
		{
			byte[] data = Encoding.UTF8.GetBytes("<Talnolia><SourceLanguage>0x0409</SourceLanguage></Talnolia>");
			MemoryStream written = new MemoryStream();
			written.Write(data, 0, data.Length);

			// After Write the stream's position is at its end, so a match shows the whole content
			// was encrypted regardless of position.
			Stream encrypted = CTransEncryption.CreateEncryptedXMLFileStream(written);
			Assert.Equal(data, ((MemoryStream)CTransEncryption.DecryptAndLoadStreamToStream(encrypted)).ToArray());
		}

		[Fact]
		public void TextWithCharactersAbove255RoundTrips()
		{
			// Common's cipher and the ALI library's own internal copy.
			foreach (System.Type type in new[] { typeof(CTransEncryption), typeof(Talnolia.TransClient.ALI.CLanguageDetection).Assembly.GetType("Talnolia.TransClient.ALI.CTransEncryption") })
			{
				// GetType gives null if the ALI assembly has no such type, and CreateInstance then
				// throws, failing the test.
				object encryption = System.Activator.CreateInstance(type);
				object encrypted = type.GetMethod("Encrypt", new[] { typeof(string) }).Invoke(encryption, new object[] { "<a>Ελληνικά €</a>" });
				Assert.Equal("<a>Ελληνικά €</a>", type.GetMethod("Decrypt", new[] { typeof(string) }).Invoke(encryption, new[] { encrypted }));

				string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
				// Invoked with a null target, as CreateEncryptedXMLFile and
				// DecryptAndLoadFileToStream are static.
				type.GetMethod("CreateEncryptedXMLFile", new[] { typeof(string), typeof(string) }).Invoke(null, new object[] { "<a>Ελληνικά é</a>", path });
				System.Xml.XmlDocument document = new System.Xml.XmlDocument();
				document.Load((Stream)type.GetMethod("DecryptAndLoadFileToStream").Invoke(null, new object[] { path }));
				File.Delete(path);
				Assert.Equal("Ελληνικά é", document.DocumentElement.InnerText);
			}
		}

		[Fact]
		public void Version1TextFallsBackToVersion1()
		{
			// Nothing public writes V1 any more (EncryptBase64 is V2 only), so the old writer is called directly.
			CTransEncryption encryption = new CTransEncryption();
			MethodInfo encryptV1 = typeof(CTransEncryption).GetMethod("EncryptBase64_V1", BindingFlags.NonPublic | BindingFlags.Instance);
			string v1 = (string)encryptV1.Invoke(encryption, new object[] { "<Old>text</Old>" });

			Assert.Equal("<Old>text</Old>", encryption.DecryptBase64(v1));
			Assert.Equal(CTransEncryption.EEncryptionVersion.ENCRYPTION_VERSION_V1, encryption.Version);
		}

		[Fact]
		public void TextNotEncryptedWithTheKeyDecryptsToNull()
		{
			CTransEncryption encryption = new CTransEncryption();
			// Plain base64 of XML and a proper encryption of text that is not XML both decrypt to
			// null.
			Assert.Null(encryption.DecryptBase64(System.Convert.ToBase64String(Encoding.UTF8.GetBytes("<plain>not encrypted</plain>"))));
			Assert.Null(encryption.DecryptBase64(encryption.EncryptBase64("not xml")));
		}
	}
}
