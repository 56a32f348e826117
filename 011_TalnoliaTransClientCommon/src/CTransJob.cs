using System;

namespace Talnolia.TransClient.Common
{
	/// <summary>
	/// One selected-text translation job of the Word add-in: the bookmark around the text, the name of the
	/// request file (its GuidString), the document it came from and the completion flag as stored ("N" while
	/// the job is pending).
	/// </summary>
	public class CTransJob
	{
		public string BookMarkName = "";
		public string GuidString = "";
		public string DocumentName = "";
		public string IsCompleted = "N";
	}
}
