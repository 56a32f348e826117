using System;

namespace Talnolia.AddIn.IE.QualaVel
{
	/// <summary>
	/// CTalnoliaBarConstants 
	/// </summary> 

	//<Class Name="CTalnoliaBarConstants">
	// <Chilren>
	public class CTalnoliaBarConstants
	{
		//<Attribute Name="GUID">
		public const string GUID ="58102AAC-0F17-44e5-815B-27BCD726C90D" ;
		//</Attribute>
    }
	//</Class>
}
