namespace Talnolia.TransClient.TSE
{
	/// <summary>
	/// The states of an e-mail translation job and the two kinds of job: ReviewEmail downloads the translation
	/// and shows it before the mail is sent, SimpleEmail has the server send the translated mail itself.
	/// </summary>
	public class CTSEUtils
	{
		/// <summary>In the order a job goes through them; Error ends a job anywhere.</summary>
		public enum FileStatus
		{
			Loaded,
			Being_Uploaded,
			Queuing,
			Being_Translated,
			TranslationCompleted,
			Being_Downloaded,
			Completed,
			Error
		}

		public enum SEJobType
		{
			ReviewEmail,
			SimpleEmail
		}
	}
}
