namespace Talnolia.TransClient.TCCCommon
{
    /// <summary>
    /// A pair of text shown in a combo box and the value behind it, both fixed once the item is
    /// built. Internal: callers use the shared Talnolia.TransClient.Common.CTransComboItem.
    /// </summary>
    internal class CTransComboItem
    {
        private string m_DisplayData;
        private string m_ValueData;

        public CTransComboItem(string strDisplay, string strValue)
        {
            m_DisplayData = strDisplay;
            m_ValueData = strValue;
        }

        public string DisplayData
        {
            get { return m_DisplayData; }
        }

        public string ValueData
        {
            get { return m_ValueData; }
        }
    }

}
