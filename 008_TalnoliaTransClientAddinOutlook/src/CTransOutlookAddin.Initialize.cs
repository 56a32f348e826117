using System;
using System.Diagnostics;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
    public partial class CTransOutlookAddin
    {
        /// <summary>
        /// Opens the named-property store over the session's MAPI utilities, then runs the
        /// start-up licence check (trial or monthly quota).
        /// </summary>
        private void Initialize()
        {
            CTransTrace.WriteLine(this, "Function entry");

            try
            {
                _MAPI = new CMAPI(_MAPIUtils);
                _MAPIUtils.NewMail += new Redemption.MAPIUtilsEvents_NewMailEventHandler(_MAPIUtils_NewMail);
                ValidateUser();
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }

            CTransTrace.WriteLine(this, "Function exit");
        }
    }
}
