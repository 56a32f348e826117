/*
 * Checks that the client and TCC configuration classes pick up the values written to the install
 * folder: service URLs, size limits, per-product mail and attachment limits, and the language-pair
 * table with its display names. Each test builds or loads its own configuration, so the tests need
 * no particular order. TCCConfig is static, so LoadAppConfiguration runs before any of its
 * properties are read.
 */
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>Reads the files the install step (install.sh) put in the install folder.</summary>
	public class ConfigTests
	{
		[Fact]
		public void ReadsTheClientConfiguration()
		{
			CTransConfig config = new CTransConfig();
			Assert.Equal("http://127.0.0.1:8417/Activation", config.ActivationURL);
			Assert.Equal(750, config.ALIMaxSize);
			Assert.Equal("0x0809", config.SourceLanguage);
		}

		[Fact]
		public void TccReadsItsServiceUrls()
		{
			TCCConfig.LoadAppConfiguration();
			Assert.Equal("http://127.0.0.1:8417/TCCUpload", TCCConfig.UploadURL);
			Assert.Equal("http://127.0.0.1:8417/Purchase", TCCConfig.UpgradeToProURL);
			Assert.False(TCCConfig.IsSecure);
		}

		[Fact]
		public void ReadsTheLimitsOfEachProduct()
		{
			Assert.Equal(25, new CTransProductLimitRule(EProductType.LIGHT).MailsPerMonth);
			Assert.Equal(5, new CTransProductLimitRule(EProductType.PRO).TotalAttachmentCount);
			Assert.Equal(10, new CTransProductLimitRule(EProductType.CORP).TotalAttachmentCount);
			Assert.Equal("central@localhost", new CTransConfig(EProductType.CORP).CentralSiteMailID);
		}

		[Fact]
		public void ListsSourceAndTargetLanguagesWithLocalisedNames()
		{
			// The pair table is built for one localisation id, and the array methods return
			// display names, which is why the asserts match names rather than ids.
			CTransLanguagePair pairs = new CTransLanguagePair("0x0409");
			Assert.Contains("English (UK)", pairs.GetSourceLanguageArray());
			Assert.Equal("0x040C", pairs.GetCultureInfoId("French"));
			Assert.Contains("German", pairs.GetTargetLanguageArray("Spanish"));
			Assert.True(pairs.IsValidLanguagePair("0x0816", "0x0410"));
			// The same table answers both ways, so a listed pair and an unlisted pair are both
			// checked.
			Assert.False(pairs.IsValidLanguagePair("0x0413", "0x040C"));
		}
	}
}
