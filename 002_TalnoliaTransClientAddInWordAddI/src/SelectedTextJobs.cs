/*
 * Keeps a table, per e-mail address, that maps bookmark names to job entries and saves it as a
 * text file. The constructor builds the file path and then loads any saved lines. AddData and
 * remove change only the in-memory Hashtable until SaveHash rewrites the file. Each value is
 * stored as "guid|document|N", and each saved line is the bookmark name, then '[', then that
 * value.
 */
using System;
using System.IO;
using System.Collections;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.AddIn.WordAddIn
{
    /// <summary>
    /// This class has methods to handle selectedtextjobs
    /// </summary>
	public class SelectedTextJobs
	{
		/// <summary>
		/// Keyed by bookmark name. A second AddData for an existing name leaves the first entry,
		/// because Hashtable.Add throws and the catch ignores it.
		/// </summary>
		private Hashtable	 _SelectedTextHash = null;
		private	string		 _FilePath = "";
		private	string		 _EmailAddress = "";
		
		private char _SplitChar1 = '[';
		private char _SplitChar2 = '|';
		
		public SelectedTextJobs(string pEmailAddress)
		{
			_EmailAddress = pEmailAddress;
			_SelectedTextHash = new Hashtable();
			// The path must be set first, because loadIntoHash reads _FilePath.
			_GetFilePath();
			loadIntoHash();
		}

		public void AddData(string pBookMark, string GuidString, string DocumentName)
		{
			try
			{
				_SelectedTextHash.Add(pBookMark, GuidString + _SplitChar2 + DocumentName + _SplitChar2 + "N");
			}
			catch
			{
			}
		}

		public void remove(string pBookMark)
		{
			try
			{
				_SelectedTextHash.Remove(pBookMark);
			}
			catch
			{
			}
		}

		public void loadIntoHash()
		{
			try
			{
				if(File.Exists(_FilePath))
				{
					using(StreamReader sr = new StreamReader(_FilePath)) 
					{
						string ReadLine;
						while ((ReadLine=sr.ReadLine())!= null) 
						{
							// The line splits into at most two parts at the first '[', so any
							// later '[' stays in the value. Lines without '[' are skipped.
							string[] splitString = ReadLine.Split(new char[] { _SplitChar1 }, 2);
							if(splitString.Length>1) 
							{
								// A repeated bookmark name makes Add throw, and the outer catch
								// then stops loading the rest of the file.
								_SelectedTextHash.Add(splitString[0],splitString[1]);
							}
						}
						sr.Close();
					}
				}				
			}
			catch
			{
			}
		}
    
		public void SaveHash()
		{
			try
			{
				// With an empty address nothing is written, so in-memory changes are not kept.
				if(_EmailAddress != "")
				{
					if(File.Exists(_FilePath))
					{
						File.Delete(_FilePath);
					}
            
					StreamWriter sw = File.CreateText(_FilePath);
					IDictionaryEnumerator myEnumerator = _SelectedTextHash.GetEnumerator();
					while(myEnumerator.MoveNext()) 
					{
						sw.WriteLine(myEnumerator.Key + _SplitChar1.ToString() + myEnumerator.Value);				
					}  
					sw.Close();
				}
			}
			catch
			{
			}			
		}
		
		public ArrayList GetAll_InCompleteJobs()
		{
			ArrayList _LRetArrayList = new ArrayList();

			try
			{
                IDictionaryEnumerator myEnumerator = _SelectedTextHash.GetEnumerator();
                while(myEnumerator.MoveNext()) 
                {
                    string InCompletedStr = myEnumerator.Value.ToString();
                    string[] splitString = InCompletedStr.Split(_SplitChar2);
                    // Entries with fewer than three '|'-separated parts are skipped. Every other
                    // entry is returned, and its third part is copied as the completion flag
                    // whatever it holds.
                    if(splitString.Length>2) 
                    {
                        Common.CTransJob lTransrequest = new CTransJob();
                        lTransrequest.BookMarkName  = myEnumerator.Key.ToString();
                        lTransrequest.GuidString    = splitString[0];
                        lTransrequest.DocumentName  = splitString[1];
                        lTransrequest.IsCompleted   = splitString[2];
                        _LRetArrayList.Add(lTransrequest);
                    }
                }
			}
			catch
			{
			}
			return _LRetArrayList;
		}

		private void _GetFilePath()
		{
			try
			{							
				// One file per e-mail address, named address.Dat, in the Talnolia subfolder of the
				// request folder.
				_FilePath = Common.CTransRegistry.GetRequestFolder() + "\\Talnolia\\" + this._EmailAddress + ".Dat";			
			}
			catch (Exception e)
			{
				// The exception is rethrown, so a failure here escapes the constructor.
				throw(e);
			}
		}
	}
}
