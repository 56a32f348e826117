/*
 * Builds the encrypted XML mail packet part by part and checks that a reply adds a second set of
 * parts beside the first, each set tied together by its control id. Pack takes the document from
 * the packer and numbers the parts with the packer's next control-part id. It then adds the
 * control, subject and body groups in that order and encrypts the whole XML. A malformed packet
 * throws when loaded instead of giving an empty packer.
 */
using System.Xml;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Xunit;

namespace Talnolia.Tests
{
	public class MessagePackerTests
	{
		// Packs one message part the way the Outlook add-in does (CTransOutlookAddin.PrepareMessageBody).
		private static string Pack(CTransMessagePacker packer, string subject, string body)
		{
			XmlDocument document = packer.GetDocumentElement();
			// This id links the control, subject and body parts. For a fresh packer it is 0, and
			// after one packed message has been loaded it is 1.
			string id = packer.GetNextControlPartId().ToString();

			CTransControlPart control = new CTransControlPart(document);
			control.Id = id;
			control.SourceLanguage = "0x0409";
			GeneralOptions general = new GeneralOptions();
			general.ActionType = "3";
			general.TSDID = "Legal";
			control.AddGeneralOptions(general);
			ReceiveOptions receive = new ReceiveOptions();
			receive.TargetLanguage = "0x040C";
			control.AddReceiveOptions(receive);
			// Each wrapper is built on the packer's own document, so its nodes can be added to
			// that document.
			packer.CreateControlPart(control.GetControlPart());

			CTransSubjectPart subjectPart = new CTransSubjectPart(document);
			subjectPart.ControlId = id;
			SubjectPart subjectStruct = new SubjectPart();
			subjectStruct.Subject = subject;
			subjectPart.AddSubjectPart(subjectStruct);
			packer.CreateSubjectPartGroup(subjectPart.GetSubjectPartGroup());

			CTransBodyPart bodyPart = new CTransBodyPart(document);
			bodyPart.ControlId = id;
			bodyPart.SourceLanguage = "0x0409";
			BodyPart bodyStruct = new BodyPart();
			bodyStruct.ContentLanguage = "0x0409";
			bodyStruct.ContentType = "text/html";
			bodyStruct.Size = "2";
			bodyStruct.Body = body;
			bodyPart.AddBodyPart(bodyStruct);
			packer.CreateBodyPartGroup(bodyPart.GetBodyPartGroup());

			return new CTransEncryption().EncryptBase64(packer.GetXML());
		}

		[Fact]
		public void MailPacketCarriesControlSubjectAndBodyParts()
		{
			string first = Pack(new CTransMessagePacker(), "Greetings", "<p>Hello & welcome</p>");
			// A reply repacks the decrypted message and adds the next part.
			CTransMessagePacker reply = new CTransMessagePacker(new CTransEncryption().DecryptBase64(first));
			Assert.Equal(1, reply.GetNextControlPartId());
			string second = Pack(reply, "Re: Greetings", "Thanks");

			XmlDocument message = new XmlDocument();
			message.LoadXml(new CTransEncryption().DecryptBase64(second));
			Assert.Equal(2, message.SelectNodes("//ControlParts/ControlPart").Count);
			// The TSDID set in GeneralOptions is written out as the DictionaryIds attribute.
			Assert.Equal("Legal", message.SelectSingleNode("//ControlParts/ControlPart[@Id='1']/Options/General/@DictionaryIds").Value);
			Assert.Equal("0x040C", message.SelectSingleNode("//ControlParts/ControlPart[@Id='0']/Options/ReceiveOptions/@TargetLanguage").Value);
			Assert.Equal("Re: Greetings", message.SelectSingleNode("//SubjectParts/SubjectPartGroup[@ControlId='1']/SubjectPart").InnerText);
			XmlNode body = message.SelectSingleNode("//BodyParts/BodyPartGroup[@ControlId='0']/BodyPart");
			// InnerText gives back the original markup and the ampersand, so the body is stored as
			// escaped text rather than as child elements.
			Assert.Equal("<p>Hello & welcome</p>", body.InnerText);
			Assert.Equal("text/html", body.Attributes["ContentType"].Value);
			Assert.Equal("0x0409", body.Attributes["ContentLanguage"].Value);
		}

		[Fact]
		public void DamagedMessageIsRefused()
		{
			Assert.Throws<XmlException>(() => new CTransMessagePacker("<TalnoliaMessage><ControlParts>"));
		}
	}
}
