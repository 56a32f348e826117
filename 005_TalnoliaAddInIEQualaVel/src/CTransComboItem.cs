namespace Talnolia.AddIn.IE.QualaVel
{
    /// <summary>
    /// this class is used as a vessel to hold display and value strings that
    /// are items in a combo box.
    /// </summary>
	public class CTransComboItem
	{
		/// <summary>
		/// Both strings are set only by the constructor and have no setters, so an item never
		/// changes once built.
		/// </summary>
		private string m_DisplayData;
		private string m_ValueData;

        public CTransComboItem(string strDisplay, string strValue)
		{
			m_DisplayData = strDisplay;
			m_ValueData = strValue;
		}

		public string DisplayData
		{
			get
			{
				return m_DisplayData;
			}
		}

		public string ValueData
		{
			get
			{
                return m_ValueData;
			}
		}

	} //end CTransComboItem
}
