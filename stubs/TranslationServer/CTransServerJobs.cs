// Part of the translation server stand-in (see Program.cs): the queue of translation and compilation jobs, kept in
// memory and in <data>/jobs.xml, with each job's packet in <data>/jobs/<QueueId>.xml (the result packet of a
// translation, the uploaded request of a compilation).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace TranslationServer
{
	internal class CServerJob
	{
		public long QueueId;
		public string EMail = "";
		public bool IsCompile;
		public string Document = "";
		public string Directory = "";
		/// <summary>0 queued, 1 being translated / compiled, 2 translated / compiled.</summary>
		public int Stage;
		public int StatusCalls;
		public DateTime Created = DateTime.Now;
		public bool Completed;
		public bool Cancelled;
		/// <summary>Not empty when the job failed or was cancelled.</summary>
		public string ErrorText = "";
		/// <summary>A mail of the e-mail editor (TSE): "SimpleEmail" or "ReviewEmail", else "".</summary>
		public string MailJobType = "";
		/// <summary>The mail's recipients, separated by ';'.</summary>
		public string MailTo = "";
		public bool SendCopy;

		public bool Failed
		{
			get { return ErrorText != ""; }
		}

		/// <summary>The QueueStatusID of the status DataSet (frmTCC): 1/2 queued, 3 ready, 7 downloaded, 0 error.</summary>
		public int StatusV1
		{
			get { return Failed ? 0 : (Completed ? 7 : Stage + 1); }
		}

		/// <summary>The Status of the V=2 reply (frmTCCMain, TCCCB): 1 queue, 2 translating, 3 translated, 6 done, 0 error.</summary>
		public int StatusV2
		{
			get { return Failed ? 0 : (Completed ? 6 : Stage + 1); }
		}

		/// <summary>The Status of the compilation status reply: 1 queue, 8 compiling, 9 done, 0 error.</summary>
		public int CompileStatus
		{
			get { return Failed ? 0 : new int[] { 1, 8, 9 }[Stage]; }
		}

		public string StatusText
		{
			get
			{
				if (Failed)
				{
					return Cancelled ? "Cancelled" : "Error";
				}
				if (IsCompile)
				{
					return new string[] { "Queued", "Compiling", "Compiled" }[Stage];
				}
				return Completed ? "Downloaded" : new string[] { "Queued", "Translating", "Translated" }[Stage];
			}
		}
	}

	internal class CServerJobs
	{
		/// <summary>A job moves one stage on at each status call that asks for it, or every StepSeconds.</summary>
		public const int StepSeconds = 2;

		private readonly string _DataFolder;
		private readonly List<CServerJob> _Jobs = new List<CServerJob>();
		// A new data folder numbers its jobs from the second it starts, so that it gives no queue id again that the
		// clients' logs (in the users' folders) still hold from an earlier data folder.
		private long _NextId = (long)(DateTime.UtcNow - new DateTime(2020, 1, 1)).TotalSeconds;

		public CServerJobs(string pDataFolder)
		{
			_DataFolder = pDataFolder;
			System.IO.Directory.CreateDirectory(Path.Combine(_DataFolder, "jobs"));
			System.IO.Directory.CreateDirectory(Path.Combine(_DataFolder, "dictionaries"));
			_Load();
		}

		public string GetPacketFile(long pQueueId)
		{
			return Path.Combine(Path.Combine(_DataFolder, "jobs"), pQueueId + ".xml");
		}

		public string GetDictionaryFile(string pEMail)
		{
			return Path.Combine(Path.Combine(_DataFolder, "dictionaries"), _GetFileName(pEMail) + ".xml");
		}

		/// <summary>Where the mail sent to a mailbox lands: &lt;data&gt;/mail/&lt;address&gt;/.</summary>
		public string GetMailFolder(string pAddress)
		{
			return Path.Combine(Path.Combine(_DataFolder, "mail"), _GetFileName(pAddress));
		}

		private static string _GetFileName(string pAddress)
		{
			string pName = pAddress.Trim().ToLowerInvariant();
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				pName = pName.Replace(c, '_');
			}
			return pName;
		}

		public CServerJob Add(CServerJob pJob, byte[] pPacket)
		{
			pJob.QueueId = _NextId++;
			File.WriteAllBytes(GetPacketFile(pJob.QueueId), pPacket);
			_Jobs.Add(pJob);
			Save();
			return pJob;
		}

		public CServerJob Find(long pQueueId)
		{
			return _Jobs.Find(delegate (CServerJob j) { return j.QueueId == pQueueId; });
		}

		public CServerJob Find(string pQueueId)
		{
			long pId;
			return long.TryParse(pQueueId, out pId) ? Find(pId) : null;
		}

		/// <summary>The user's translation or compilation jobs; mails of the e-mail editor are followed by their queue id only.</summary>
		public List<CServerJob> GetJobs(string pEMail, bool pCompile)
		{
			return _Jobs.FindAll(delegate (CServerJob j) { return j.IsCompile == pCompile && j.MailJobType == "" && string.Equals(j.EMail, pEMail, StringComparison.OrdinalIgnoreCase); });
		}

		public void Remove(CServerJob pJob)
		{
			_Jobs.Remove(pJob);
			File.Delete(GetPacketFile(pJob.QueueId));
			Save();
		}

		/// <summary>
		/// Moves the job on by the time gone by and, when pStatusCall, by one more status call. Returns true when it
		/// reached the last stage now.
		/// </summary>
		public bool Advance(CServerJob pJob, bool pStatusCall)
		{
			if (pJob.Failed || pJob.Stage == 2)
			{
				return false;
			}
			if (pStatusCall)
			{
				pJob.StatusCalls++;
			}
			int pByTime = (int)((DateTime.Now - pJob.Created).TotalSeconds / StepSeconds);
			int pStage = Math.Min(2, Math.Max(pJob.StatusCalls - 1, pByTime));
			if (pStage <= pJob.Stage && !pStatusCall)
			{
				return false;
			}
			pJob.Stage = Math.Max(pJob.Stage, pStage);
			Save();
			return pJob.Stage == 2;
		}

		public void Save()
		{
			XmlDocument pDoc = new XmlDocument();
			XmlElement pRoot = pDoc.CreateElement("Jobs");
			pRoot.SetAttribute("NextId", _NextId.ToString());
			pDoc.AppendChild(pRoot);
			foreach (CServerJob pJob in _Jobs)
			{
				XmlElement pNode = pDoc.CreateElement("Job");
				pNode.SetAttribute("QueueId", pJob.QueueId.ToString());
				pNode.SetAttribute("EMail", pJob.EMail);
				pNode.SetAttribute("IsCompile", pJob.IsCompile ? "1" : "0");
				pNode.SetAttribute("Document", pJob.Document);
				pNode.SetAttribute("Directory", pJob.Directory);
				pNode.SetAttribute("Stage", pJob.Stage.ToString());
				pNode.SetAttribute("StatusCalls", pJob.StatusCalls.ToString());
				pNode.SetAttribute("Created", pJob.Created.ToString("o", CultureInfo.InvariantCulture));
				pNode.SetAttribute("Completed", pJob.Completed ? "1" : "0");
				pNode.SetAttribute("Cancelled", pJob.Cancelled ? "1" : "0");
				pNode.SetAttribute("ErrorText", pJob.ErrorText);
				pNode.SetAttribute("MailJobType", pJob.MailJobType);
				pNode.SetAttribute("MailTo", pJob.MailTo);
				pNode.SetAttribute("SendCopy", pJob.SendCopy ? "1" : "0");
				pRoot.AppendChild(pNode);
			}
			pDoc.Save(Path.Combine(_DataFolder, "jobs.xml"));
		}

		private void _Load()
		{
			string pFile = Path.Combine(_DataFolder, "jobs.xml");
			if (!File.Exists(pFile))
			{
				return;
			}
			XmlDocument pDoc = new XmlDocument();
			pDoc.Load(pFile);
			_NextId = Convert.ToInt64(pDoc.DocumentElement.GetAttribute("NextId"));
			foreach (XmlElement pNode in pDoc.DocumentElement.SelectNodes("Job"))
			{
				CServerJob pJob = new CServerJob();
				pJob.QueueId = Convert.ToInt64(pNode.GetAttribute("QueueId"));
				pJob.EMail = pNode.GetAttribute("EMail");
				pJob.IsCompile = pNode.GetAttribute("IsCompile") == "1";
				pJob.Document = pNode.GetAttribute("Document");
				pJob.Directory = pNode.GetAttribute("Directory");
				pJob.Stage = Convert.ToInt32(pNode.GetAttribute("Stage"));
				pJob.StatusCalls = Convert.ToInt32(pNode.GetAttribute("StatusCalls"));
				pJob.Created = DateTime.Parse(pNode.GetAttribute("Created"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
				pJob.Completed = pNode.GetAttribute("Completed") == "1";
				pJob.Cancelled = pNode.GetAttribute("Cancelled") == "1";
				pJob.ErrorText = pNode.GetAttribute("ErrorText");
				pJob.MailJobType = pNode.GetAttribute("MailJobType");
				pJob.MailTo = pNode.GetAttribute("MailTo");
				pJob.SendCopy = pNode.GetAttribute("SendCopy") == "1";
				_Jobs.Add(pJob);
			}
		}
	}
}
