using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;

namespace TransLogInstaller
{
	/// <summary>
	/// Installation service that installs event logging resources for the 
	/// Translation Log.  These resources are an event log
	/// and an event source.
	/// </summary>
	[RunInstaller(true)]
	public class  CTransLogManager: System.Configuration.Install.Installer
	{
		//Constants used to describe event sources and the event
		//log to be created.
		private const string CONST_EVENT_LOG_SOURCE_NAME ="TalnoliaPro";
		private const string CONST_EVENT_LOG_NAME = "Translog";

		/// <summary>
		/// This function is executed while the Translation Log is being installed.
		/// stateSaver contains information from the previous installation 
		/// sessions and is used to save information for use in the rollback and 
		/// uninstall sessions.
		/// </summary>
		/// <param name="stateSaver">IDictionary for saving states, for use in rollback and uninstall.</param>
		public override void Install(IDictionary stateSaver)
		{
			try
			{
				// If this throws, the event log steps below are skipped and the catch hides it.
				base.Install(stateSaver);

				//Create registry items
                EventLog oEventLog = new EventLog();
                // CreateEventSource throws when the source already exists, so this check lets a
                // repeat install succeed. An existing source stays bound to its current log.
                if (!EventLog.SourceExists(CONST_EVENT_LOG_SOURCE_NAME))
                {
                    EventLog.CreateEventSource(CONST_EVENT_LOG_SOURCE_NAME, CONST_EVENT_LOG_NAME);
                }

			    //Create and configure an EventLog object to associate
				//the new Translation Log Event source with its new Translation Log. 
                oEventLog.Source = CONST_EVENT_LOG_SOURCE_NAME;
                oEventLog.Log = CONST_EVENT_LOG_NAME;

                // The Log property must be set before this call, which acts on that log.
                // OverwriteAsNeeded lets new entries replace the oldest when it is full.
                oEventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 5);
			}

			catch (Exception)
			{
				//Eat exceptions so that the installation can complete.
			}
		}

		/// <summary>
		/// This function is executed when the Translation Log is 
		/// uninstalled.
		/// </summary>
		/// <param name="savedState">IDictionary containing defined environmental state saved from an earlier installation.</param>
		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall(savedState);
		}
	}

}
