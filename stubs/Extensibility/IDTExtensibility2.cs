// Stand-in for Extensibility.dll, the interface an Office host (Word, Outlook) calls on a COM add-in it
// loads: the host stand-ins (stubs/WordHost) call it the way the host does. Only the members the add-ins use.
using System;

namespace Extensibility
{
	public enum ext_ConnectMode
	{
		ext_cm_Startup = 1
	}

	public enum ext_DisconnectMode
	{
		ext_dm_HostShutdown = 0
	}

	public interface IDTExtensibility2
	{
		void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
		void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
		void OnAddInsUpdate(ref Array custom);
		void OnStartupComplete(ref Array custom);
		void OnBeginShutdown(ref Array custom);
	}
}
