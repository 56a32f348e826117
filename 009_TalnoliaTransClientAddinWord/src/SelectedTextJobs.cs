/*
 * Keeps a table of bookmark jobs for one address, keyed by bookmark name, and saves it to a text
 * file. The constructor builds the file path from the address and loads the file right away.
 * AddData and remove change only memory, so SaveHash must be called to write changes back. Each
 * stored value joins a GUID, a document name and a completion flag with '|'. Each file line joins
 * the key and the value with '['. Errors are logged rather than thrown, except when the path
 * cannot be built.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Talnolia.Common;
using Talnolia.TransClient.Common;


namespace Talnolia.TransClient.Addin.Word
{
    public class SelectedTextJobs
    {
        private Hashtable _SelectedTextHash;
        private string _FilePath = "";
        private string _EmailAddress = "";
        /// <summary>
        /// Separates the bookmark key from the stored value on each file line; loading splits at
        /// the first one only, so a key cannot contain it.
        /// </summary>
        private char _SplitChar1 = '[';
        /// <summary>
        /// Separates the GUID, document name and flag inside a stored value.
        /// </summary>
        private char _SplitChar2 = '|';


        public SelectedTextJobs(string pEmailAddress)
        {
            _EmailAddress = pEmailAddress;
            _SelectedTextHash = new Hashtable();
            _GetFilePath();
            loadIntoHash();
        }

        public void AddData(string pBookMark,string GuidString,string DocumentName)
        {
            try
            {
                // A new entry's flag is always "N"; a duplicate bookmark makes Add throw, which is
                // logged and leaves the earlier value in place.
                _SelectedTextHash.Add(pBookMark,GuidString + _SplitChar2 + DocumentName + _SplitChar2 + "N");
            }
            catch (Exception exError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exError);
            }
        }

        public void remove(string pBookMark)
        {
            try
            {
                _SelectedTextHash.Remove(pBookMark);
            }
            catch (Exception exError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exError);
            }
        }


        public void loadIntoHash()
        {
            try
            {
                if (File.Exists(_FilePath))
                {

                    using (StreamReader sr = new StreamReader(_FilePath))
                    {
                        String line;

                        while ((line = sr.ReadLine()) != null)
                        {
                            // A line "bm1[g|a.doc|N" gives key "bm1" and value "g|a.doc|N"; a line
                            // with no '[' is skipped.
                            string[] parameterNameValuePair = line.Split(new char[] { _SplitChar1 }, 2);

                            if (parameterNameValuePair.Length > 1)
                            {

                                // A repeated key throws here, and the outer catch ends loading, so
                                // later lines are not read.
                                _SelectedTextHash.Add(parameterNameValuePair[0], parameterNameValuePair[1]);

                            }
                        }

                        sr.Close();


                    }

                }

            }
            catch (Exception exError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exError);
            }
        }

        public void SaveHash()
        {
            try
            {

                // With an empty address nothing is written, even though a path was still built.
                if (_EmailAddress != "")
                {


                    if (File.Exists(_FilePath))
                    {
                        File.Delete(_FilePath);
                    }

                    // Entries are written in the hashtable's enumeration order, which need not
                    // match the order they were added.
                    StreamWriter sw = File.CreateText(_FilePath);

                    IDictionaryEnumerator enu = _SelectedTextHash.GetEnumerator();

                    while (enu.MoveNext())
                    {
                        sw.WriteLine(enu.Key + _SplitChar1.ToString() + enu.Value);

                    }

                    sw.Close();

                }

            }
            catch (Exception exError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exError);
            }

        }

        public ArrayList GetAll_InCompleteJobs()
        {
            ArrayList JobList = new ArrayList();

            try
            {
                // Builds one job per entry from the three fields of its value; on any error the
                // jobs built so far are logged past and returned.
                IDictionaryEnumerator enu = _SelectedTextHash.GetEnumerator();

                while (enu.MoveNext())
                {
                    string value = enu.Value.ToString();


                    string[] parameterNameValuePair = value.Split(_SplitChar2);

                    if (parameterNameValuePair.Length > 0)
                    {
                        CTransJob objStep = new CTransJob();
                        objStep.BookMarkName = enu.Key.ToString();
                        objStep.GuidString = parameterNameValuePair[0];
                        objStep.DocumentName = parameterNameValuePair[1];
                        objStep.IsCompleted = parameterNameValuePair[2];
                        JobList.Add(objStep);
                    }
                }

            }
            catch (Exception exError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exError);
            }

            return JobList;
        }


        private void _GetFilePath()
        {
            try
            {

                // The path is the request folder, then Talnolia, then the address with .Dat. An
                // empty address gives a file named only .Dat.
                _FilePath = CTransRegistry.GetRequestFolder() + "\\Talnolia\\" + _EmailAddress + ".Dat";


            }
            catch (Exception exError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exError);
                // The rethrow lets the failure reach the constructor's caller, so no instance is
                // created without a path.
                throw (exError);
            }


        }





    }
}
