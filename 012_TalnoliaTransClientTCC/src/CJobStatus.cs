/*
 * Holds the state of one job file as a plain record: name, index, queue id, translation file path,
 * request type, status and error text. Each property reads or writes its field directly, with no
 * checks, so null or any long value is kept as given.
 */
using Talnolia.Common;

namespace Talnolia.TransClient.TCC
{
	internal class CJobStatus
	{
		private string m_FileName;
		private CTCCUtils.FileStatus m_Status;
		private long m_FileIndex;
		private string m_ErrorText;
		private long m_CSQueueId;
		private string m_TFilePath;
		private Talnolia.Common.ERequestType m_ReqType;

		public string FileName
		{
			get { return m_FileName; } 
			set { m_FileName = value; }
		}

		public ERequestType ReqType
		{
			get {return m_ReqType;}
			set {m_ReqType = value;}
		}

		public string TranslationFilePath
		{
			get {return m_TFilePath;}
			set {m_TFilePath = value;}
		}

		public string ErrorText
		{
			get { return m_ErrorText; } 
			set { m_ErrorText = value; }
		}

		public CTCCUtils.FileStatus Status
		{
			get { return m_Status; } 
			set { m_Status = value; }
		}

		public long FileIndex
		{
			get { return m_FileIndex; } 
			set { m_FileIndex = value; }
		}
		
		public long CSQueueId
		{
			get { return m_CSQueueId; } 
			set { m_CSQueueId = value; }
		}

	}
}
