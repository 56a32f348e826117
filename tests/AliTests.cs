using System.Text;
using Talnolia.TransClient.ALI;
using Xunit;

namespace Talnolia.Tests
{
	// The model paths come from HKLM\SOFTWARE\Talnolia\ALI, set by the install step that runs before the tests.
	public class AliTests
	{
		[Theory]
		[InlineData("0x0809", "Could you please check the figures in the second table again? I think the totals for March are wrong, and the client wants the corrected version by tomorrow.")]
		[InlineData("0x040C", "Pourriez-vous vérifier encore une fois les chiffres du deuxième tableau ? Je pense que les totaux de mars sont faux, et le client veut la version corrigée pour demain.")]
		[InlineData("0x0407", "Könnten Sie bitte die Zahlen in der zweiten Tabelle noch einmal prüfen? Ich glaube, die Summen für März sind falsch, und der Kunde möchte die korrigierte Fassung bis morgen.")]
		public void DetectsTheLanguageOfAText(string pCode, string pText)
		{
			Assert.Equal(pCode, new CALI().DetermineTextLanguage(pText));
		}

		[Fact]
		public void TooShortTextIsUnknown()
		{
			Assert.Equal("UNK", new CALI().DetermineTextLanguage("Hello"));
		}

		// From 5000 characters on, the start, middle and end are judged apart and the majority wins.
		[Fact]
		public void LongTextIsJudgedBySegments()
		{
			StringBuilder text = new StringBuilder();
			while (text.Length < 6000)
				text.Append("El tren sale de la estación a las ocho y llega a la ciudad antes del mediodía, así que tendremos tiempo para comer con tus padres. ");
			Assert.Equal("0x0C0A", new CALI().DetermineTextLanguage(text.ToString()));
		}

		// The page's text is read through the mshtml document; the script's English words are not part of it.
		[Fact]
		public void DetectsTheLanguageOfAWebPage()
		{
			string page = "<html><head><title>Horaires</title><SCRIPT>var message = 'the weather is nice and the train is on time';</SCRIPT></head>"
				+ "<body><h1>Horaires d'ouverture</h1><p>Notre magasin est ouvert du lundi au samedi, de neuf heures à dix-neuf heures.</p>"
				+ "<ul><li>Le dimanche, nous sommes fermés.</li><li>Les jours fériés, l'entrée se fait par la porte de la rue.</li></ul></body></html>";
			Assert.Equal("0x040C", new CALI().DetermineWebLanguage(page));
		}
	}
}
