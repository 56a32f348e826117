/*
 * Loads an HTML string into an MSHTML document and keeps the body's plain text and inner HTML. The
 * constructor does the parsing once, and the two getters return the stored results.
 */
using System;
using mshtml;

namespace Talnolia.TransClient.TCC
{
	public class CTransHtmlParser
	{
		private string			_BodyPlainText;
		private string			_HtmlBody;
		private IHTMLDocument2	_HTMLDocument;
		private IHTMLElement	_HTMLBody;

        public CTransHtmlParser(string pHtmlText)
        {
            try
            {
                _BodyPlainText = "";
                _HtmlBody = "";
                _HTMLDocument = new HTMLDocumentClass();

                //** Create the Byte array for the given string 
                System.Text.UnicodeEncoding Obj = new System.Text.UnicodeEncoding();
                // The text becomes UTF-16 bytes, and that array is passed to write as its single
                // argument.
                byte[] Bytes = Obj.GetBytes(pHtmlText);

                _HTMLDocument.write(new object[] { Bytes });
                _HTMLBody = _HTMLDocument.body;
                _BodyPlainText = _HTMLBody.innerText;
                _HtmlBody = _HTMLBody.innerHTML;
            }
            catch (Exception ex)
            {
                // An exception during loading is caught here, so the object is still built with
                // the fields set before the failure.
                string.Concat("CTransHtmlParser() : ", ex.Message);
            }
        }
        public CTransHtmlParser()
        {
        }

        /// <summary>
        /// Returns the body intext
        /// </summary>
        public string GetBodyPlainText()
        {
            // Each CRLF pair becomes a space, so "a\r\nb" yields "a b", while a lone line feed
            // stays.
            _BodyPlainText = _BodyPlainText.Replace("\r\n", " ");
            return (_BodyPlainText);
        }

        /// <summary>
        /// Returns the body inner HTML
        /// </summary>
        public string GetHtmlDocTemplate()
        {
            return _HtmlBody;
        }

	}
}
