// Stand-in for the Office core library's text encodings, which the Word stand-in's Documents.Open takes.
// Only the member the project passes.
namespace Microsoft.Office.Core
{
	public enum MsoEncoding
	{
		msoEncodingUTF8 = 65001
	}
}
