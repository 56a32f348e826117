namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// A pair of text shown in a combo box and the value behind it, both fixed once the item is
    /// built. This is the copy the callers share; the older ones in TCCCommon, the IE add-in and the
    /// Outlook add-in stay where they are.
    /// </summary>
    public class CTransComboItem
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
