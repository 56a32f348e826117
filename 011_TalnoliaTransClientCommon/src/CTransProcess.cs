/*
 * Reports whether any process with the name held in CTransConstants is running on the local
 * machine, by taking a snapshot of process instances at the moment of the call.
 */
using System;
using System.Diagnostics;
using Talnolia.Common;

namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// This module gets a snapshot of all processes and checks whether
    /// TCC is running or not.
    /// </summary>
    public class CTransProcess
    {
        #region Data Members Declaration
        CTransConstants _TransConstants;
        #endregion
        #region Constructor
        public CTransProcess()
        {
            _TransConstants = new CTransConstants();
        }
        #endregion
        #region Class Functions
        public bool IsTCCRunning()
        {
            try
            {
                // The lookup name excludes the .exe extension; an empty array means no instance is
                // running, and any failure is written to the event log before being rethrown.
                Process[] tcc = Process.GetProcessesByName(_TransConstants.CONST_TCC_PROCESS_NAME);
                if (tcc.Length > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw(e);
            }
        }
        #endregion
    }
}
