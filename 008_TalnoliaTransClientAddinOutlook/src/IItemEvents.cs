using System;
using System.Runtime.InteropServices;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Outlook's ItemEvents source interface. CItem implements it and hands itself to the item's
	/// connection point, which then calls these methods by their dispatch IDs.
	/// </summary>
	[Guid("0006303A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IItemEvents
	{
		[DispId(61441)] void Read();
		[DispId(61442)] void Write(ref bool Cancel);
		[DispId(61443)] void Open(ref bool Cancel);
		[DispId(61444)] void Close(ref bool Cancel);
		[DispId(61445)] void Send(ref bool Cancel);
		[DispId(62566)] void Reply(object Response, ref bool Cancel);
		[DispId(62567)] void ReplyAll(object Response, ref bool Cancel);
		[DispId(62568)] void Forward(object Response, ref bool Cancel);
	}
}
