/*
 * Plain holder for four user settings, with no logic: values are only stored and returned.
 */
using System.Xml; //include XmlReader,Writer

namespace Talnolia.TransClient.TDM
{
	/// <summary>	
	/// Class Scope
	/// 1) To set and retrieve User Setting Information
	/// </summary>
	public class CUserProperties
	{
		public CUserProperties()
		{
		}
		
		private int _pageSize;
		private string _unspecifiedEntryColour;
		private string _sourceLanguage;
		private string _gridColumns;
		
		/// <summary>
		/// PageSize is 0 and the three string settings are null until they are set.
		/// </summary>
		public int PageSize
		{
			get {  return _pageSize; }
			set {  _pageSize = value;}
		}
        public string UnspecifiedEntryColor
		{
			get {  return _unspecifiedEntryColour ; }
			set {  _unspecifiedEntryColour = value;}
		}
		public string SourceLanguage
		{
			get {return _sourceLanguage;}
			set {_sourceLanguage = value;}
		}
		public string GridColumns
		{
			get {  return _gridColumns ; }
			set {  _gridColumns = value;}
		}
	}
}
