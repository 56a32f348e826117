/*
 * Builds job packages with CTransXMLPacker, saves them as XML and reads them back with a fresh
 * packer. The tests check the header attributes, the embedded encrypted file and the handling of
 * error replies. Each reader calls GetAttributeValue on the saved file before its properties are
 * read. NewFolder gives every test its own empty temp folder, so package files never collide.
 */
using System.IO;
using Talnolia.Common;
using Xunit;

namespace Talnolia.Tests
{
	public class JobPackageTests
	{
		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			return folder;
		}

		[Fact]
		public void WordPackageReadsBack()
		{
			string folder = NewFolder();
			string source = Path.Combine(folder, "report.doc");
			File.WriteAllText(source, "Hello world");
			string package = Path.Combine(folder, "package.xml");

			CTransXMLPacker packer = new CTransXMLPacker();
			Stream stream = packer.CreateWordPackage("user@example.com", EProductType.PRO, "CODE", "MACHINE", "0x0409", "0x0409", "0x040C", source, true, false, "Legal");
			packer.SaveStreamToXmlFile(stream, package);

			CTransXMLPacker reader = new CTransXMLPacker();
			reader.GetAttributeValue(package);
			Assert.Equal("user@example.com", reader.EMailAddress);
			Assert.Equal(EProductType.PRO, reader.ProductType);
			Assert.Equal(ERequestType.WordDoc, reader.RequestType);
			Assert.Equal("report.doc", reader.FileName);
			// The package keeps the bare file name and the folder as separate values, as these two
			// asserts show.
			Assert.Equal(folder, reader.Directory);
			Assert.Equal("0x040C", reader.TargetLanguage);
			Assert.True(reader.Formality);
			Assert.False(reader.MultiModeTranslation);
			Assert.Equal("Legal", reader.DictionaryProfile);
			Assert.Equal("Hello world", System.Text.Encoding.UTF8.GetString(reader.DecryptInsertedFile(package)));

			int errorId = 0;
			string errorMessage = null;
			// The package that was just created carries no error, so IsError returns false for it.
			Assert.False(reader.IsError(stream, ref errorId, ref errorMessage));
		}

		[Fact]
		public void ErrorReplyIsRecognised()
		{
			string folder = NewFolder();
			string source = Path.Combine(folder, "page.txt");
			File.WriteAllText(source, "text");
			string package = Path.Combine(folder, "package.xml");
			CTransXMLPacker packer = new CTransXMLPacker();
			packer.SaveStreamToXmlFile(packer.CreateTextPackage("user@example.com", EProductType.LIGHT, "", "", "0x0409", "0x0409", "0x0407", source, false, false, ""), package);

			// Replaces the file content of the saved package with an error node and returns a
			// stream that IsError parses; the id "12" comes back as the integer 12.
			Stream reply = packer.ReplaceFileNodeWithErrorNode(package, "12", "Quota exceeded");
			int errorId = 0;
			string errorMessage = null;
			Assert.True(packer.IsError(reply, ref errorId, ref errorMessage));
			Assert.Equal(12, errorId);
			Assert.Equal("Quota exceeded", errorMessage);
		}

		[Fact]
		public void MissingSourceFileIsRefused()
		{
			string missing = Path.Combine(NewFolder(), "missing.doc");
			Assert.Throws<FileNotFoundException>(() => new CTransXMLPacker().CreateWordPackage("user@example.com", EProductType.PRO, "", "", "0x0409", "0x0409", "0x040C", missing, false, false, ""));
		}
	}
}
