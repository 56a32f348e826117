using System.IO;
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
			Assert.Equal(CTransEncryption.EEncryptionVersion.ENCRYPTION_VERSION_V2, encryption.Version);
		}
	}
}
