/*
 * Reads and edits per-user XML data obtained from CTDMCommon: the dictionary document, the
 * dictionary mappings and the compilation logs. Each lookup selects the RegUser element whose
 * EmailAddress attribute matches the given address, quoting it through ToXPathLiteral. The log
 * methods change CLog children or the InProcess and QID attributes on RegUser, then write the
 * whole document back with SaveFile using a FULL merge. CreateCLog sets InProcess to "1" and
 * stores the queue id, UpdateCLogStatus resets both to "0" for statuses 9, 5 or 0, and
 * GetCompilationStatus reads them back.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.IO;
using System.Configuration;
using System.Diagnostics;

namespace Talnolia.TransClient.TDM
{
    public class CDictionaryCompile
    {
        public CDictionaryCompile()
        {
        }
        
        public string GetProfilesForUpload(string pEMailAddress)
        {
			//Load the xml docs
            XmlDocument lUSDDoc = CTDMCommon.GetUSD();

            string query = "//Dictionaries/RegUser[@EmailAddress=" + ToXPathLiteral(pEMailAddress) + "]/Profiles";
            XmlNode lUserProfilesNode = lUSDDoc.SelectSingleNode(query);

            // If no RegUser or Profiles element matches, SelectSingleNode returns null and reading
            // InnerXml throws a NullReferenceException.
            return lUserProfilesNode.InnerXml;
        }

        public string GetUserUSD(string pEMailAddress,ref string pDictGUID)
        {
            XmlDocument lUSDDoc = CTDMCommon.GetUSD();

            string query="//Dictionaries/RegUser[@EmailAddress="+ToXPathLiteral(pEMailAddress)+"]/Dictionary";            
            XmlNode lUserDictionaryNode=lUSDDoc.SelectSingleNode(query);
            // The GUID comes from the first child of the Dictionary element, so that element must
            // have at least one child with a GUID attribute.
            pDictGUID=lUserDictionaryNode.ChildNodes[0].Attributes["GUID"].Value;
               
            // The user's mapping XML is appended after the existing dictionary children, and the
            // returned outer XML wraps both inside the one Dictionary element.
            lUserDictionaryNode.InnerXml = lUserDictionaryNode.InnerXml+this.GetMappings(pEMailAddress);
            return lUserDictionaryNode.OuterXml;
        }

        private string GetMappings(string pEMailAddress)
        {
            XmlDocument lMapDoc=CTDMCommon.GetDictMap();

            string query="//DictMappings/RegUser[@EmailAddress="+ToXPathLiteral(pEMailAddress)+"]";            
            XmlNode lUserMappingsNode=lMapDoc.SelectSingleNode(query);
               
            return lUserMappingsNode.InnerXml;
        }

        public void ClearLog(string pEMailAddress)
        {
			// Update the Log Doc
            XmlDocument lLogDoc=CTDMCommon.GetLogs();            
            string query=      "//Logs/RegUser[@EmailAddress="+ToXPathLiteral(pEMailAddress)+"]/CLogs";
            XmlNode lQLogNode=lLogDoc.SelectSingleNode(query);
            
            if(lQLogNode.ChildNodes.Count > 0)
            {
				// The loop runs backwards so that removing a child does not shift the index of
				// children still to be visited.
				for(int i=lQLogNode.ChildNodes.Count-1;i>=0;i--)
                {
					XmlNode lCLogNode=lQLogNode.ChildNodes[i];
					// Only entries with status "1" or "8" survive; every other status is removed.
					if(lCLogNode.Attributes["L_Status"].Value != "1"
						&& lCLogNode.Attributes["L_Status"].Value != "8")
					{ 
						lQLogNode.RemoveChild(lCLogNode);
					}
				}
            } 
								
			// The document is saved even when nothing was removed.
			CTDMFileHandler.SaveFile(lLogDoc, TDMConstants.MergeType.FULL);
        }        
        public void CreateCLog(string pEMailAddress,long pQID,int pStatus)
        {
			// Update the Log Doc
            XmlDocument lLogDoc=CTDMCommon.GetLogs();            
            string query=      "//Logs/RegUser[@EmailAddress="+ToXPathLiteral(pEMailAddress)+"]/CLogs";
            XmlNode lQLogNode=lLogDoc.SelectSingleNode(query);

			XmlNode lCLogNode=lLogDoc.CreateNode(XmlNodeType.Element,"CLog","");
			XmlAttribute lQIDAttrib=lLogDoc.CreateAttribute("L_QID");
			lQIDAttrib.Value =pQID.ToString();
			lCLogNode.Attributes.Append(lQIDAttrib);
			
			XmlAttribute lDateAttrib=lLogDoc.CreateAttribute("L_DT");
			// The timestamp uses the current culture's format, and FlushLog parses it back with
			// Convert.ToDateTime under the same culture.
			lDateAttrib.Value =DateTime.Now.ToString();
			lCLogNode.Attributes.Append(lDateAttrib);

			XmlAttribute lStatusAttrib=lLogDoc.CreateAttribute("L_Status");
			lStatusAttrib.Value =pStatus.ToString();
			lCLogNode.Attributes.Append(lStatusAttrib);

			XmlAttribute lStatusDescAttrib=lLogDoc.CreateAttribute("L_StatusDesc");
			lStatusDescAttrib.Value ="Queuing";
			lCLogNode.Attributes.Append(lStatusDescAttrib);

			// Log QID, Date, Status "Queued"
			lQLogNode.AppendChild(lCLogNode);
			
			//Set the Flag In Q
			lQLogNode.ParentNode.Attributes["InProcess"].Value="1";
			// RegUser must already carry InProcess and QID attributes, because the indexer returns
			// null for a missing attribute.
			lQLogNode.ParentNode.Attributes["QID"].Value=pQID.ToString();

            CTDMFileHandler.SaveFile(lLogDoc,TDMConstants.MergeType.FULL);

        }    
        
        public string GetCompilationStatus(string pEMailAddress, out string pQID)
        {
            XmlDocument lLogDoc=CTDMCommon.GetLogs();            
            string query = "//Logs/RegUser[@EmailAddress="+ToXPathLiteral(pEMailAddress)+"]";
            XmlNode lQLogNode=lLogDoc.SelectSingleNode(query);

            // The queue id is returned through the out parameter, and InProcess is the return
            // value.
            pQID=lQLogNode.Attributes["QID"].Value;
            return lQLogNode.Attributes["InProcess"].Value; 
        }

        public void FlushLog(string pEMailAddress)
        {
			// Update the Log Doc
            XmlDocument lLogDoc=CTDMCommon.GetLogs();            
            string query=      "//Logs/RegUser[@EmailAddress="+ToXPathLiteral(pEMailAddress)+"]/CLogs";
            XmlNode lQLogNode=lLogDoc.SelectSingleNode(query);
            
            DateTime lCurentDate=DateTime.Now;

            if(lQLogNode.ChildNodes.Count > 0)
            {
				for(int i=lQLogNode.ChildNodes.Count-1;i>=0;i--)
                {
					XmlNode lCLogNode=lQLogNode.ChildNodes[i];

					DateTime LogDateTime=Convert.ToDateTime(lCLogNode.Attributes["L_DT"].Value);
					TimeSpan timeSpan=lCurentDate.Subtract(LogDateTime);
					// TimeSpan.Days counts whole days only. With FlushLogInterval 30, an entry 30
					// days and 23 hours old has Days 30 and is kept, while one 31 days old is
					// removed. The setting is read again on every pass of the loop.
					if(timeSpan.Days > Convert.ToInt64(System.Configuration.ConfigurationManager.AppSettings["FlushLogInterval"]))
					{ 
						lQLogNode.RemoveChild(lCLogNode);
					}
				}
            } 
								
			CTDMFileHandler.SaveFile(lLogDoc, TDMConstants.MergeType.FULL);
        }        

        public DataSet GetCLogs(string pEMailAddress)
        {
            try
            {
                XmlDocument lLogDoc=CTDMCommon.GetLogs();            
                string query=      "//Logs/RegUser[@EmailAddress="+ToXPathLiteral(pEMailAddress)+"]/CLogs";
                XmlNode lQLogNode=lLogDoc.SelectSingleNode(query);
				
                // The CLogs node is reshaped by the stylesheet before DataSet.ReadXml infers
                // tables from it.
                XmlNodeReader logReader = new XmlNodeReader(this.TransformLogXML(lQLogNode));
                XmlDataDocument logDocument = new XmlDataDocument();
                DataSet logDSet=logDocument.DataSet;
                logDSet.ReadXml(logReader);
                return logDSet;
            }
            catch(Exception e)
            {
                // Failures are written to the event log and then rethrown to the caller.
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

		private XmlNode TransformLogXML(XmlNode pNode)
		{
			XslCompiledTransform lQLogXSL=new XslCompiledTransform();
			// The stylesheet path is relative, so it is resolved against the process's current
			// directory.
			lQLogXSL.Load("XSLCLog.xslt");

			StringBuilder lSB=new StringBuilder();
			StringWriter stringWriter = new StringWriter(lSB);

            XmlDocument lXMLDoc=new XmlDocument();
			// Copying the node into a new document makes CLogs the document element, so the
			// relative query "CLogs" finds it.
			lXMLDoc.LoadXml(pNode.OuterXml);
            XmlNode lXMLNode=lXMLDoc.SelectSingleNode("CLogs");
            lQLogXSL.Transform(lXMLNode, null, stringWriter);

			XmlDocument lTransformedXMLDoc=new XmlDocument();
			lTransformedXMLDoc.LoadXml(stringWriter.GetStringBuilder().ToString());
			// This returns null unless the stylesheet output is rooted at Logs with a CLogs child.
			return lTransformedXMLDoc.SelectSingleNode("Logs/CLogs");
		}

        public void UpdateCLogStatus(string pEMailAddress,long pQID,string pStatus,string pStatusDesc)
        {
			// Update the Log Doc
            XmlDocument lLogDoc=CTDMCommon.GetLogs();            
            // pQID is a long, so it cannot contain quotes and is placed directly inside the
            // single-quoted literal.
            string query=      "//Logs/RegUser[@EmailAddress="+ToXPathLiteral(pEMailAddress)+"]/CLogs/CLog[@L_QID='"+pQID+"']";
            XmlNode lQLogNode=lLogDoc.SelectSingleNode(query);
            lQLogNode.Attributes["L_Status"].Value=pStatus.ToString();
            lQLogNode.Attributes["L_StatusDesc"].Value=pStatusDesc;
			// Statuses "9", "5" and "0" clear the in-process flag and the queue id, and any other
			// status leaves them set.
			if(pStatus == "9" || pStatus == "5" || pStatus == "0" )
			{
				// Two levels up from CLog, past CLogs, is the RegUser element that holds the
				// flags.
				lQLogNode.ParentNode.ParentNode.Attributes["QID"].Value="0";  
				lQLogNode.ParentNode.ParentNode.Attributes["InProcess"].Value="0"; 
			}
            CTDMFileHandler.SaveFile(lLogDoc,TDMConstants.MergeType.FULL);
        }    

        /// <summary>
        /// XPath 1.0 literals have no escape character, so the value is wrapped in whichever quote
        /// it lacks. For example, O'Brien becomes "O'Brien". A null value becomes ''.
        /// </summary>
        private static string ToXPathLiteral(string pValue)
        {
            if(pValue == null)
            {
                pValue = "";
            }
            if(pValue.IndexOf('\'') < 0)
            {
                return "'" + pValue + "'";
            }
            if(pValue.IndexOf('"') < 0)
            {
                return "\"" + pValue + "\"";
            }
            // When both quote kinds occur, each apostrophe becomes its own double-quoted piece.
            // For example, a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + pValue.Replace("'", "',\"'\",'") + "')";
        }
    }


}
