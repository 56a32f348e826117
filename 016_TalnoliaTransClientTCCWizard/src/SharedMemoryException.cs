using System;
using System.Windows.Forms;
using Talnolia.TransClient.TCCCommon;

namespace Talnolia.TransClient.TCCWizard
{
    /// <summary>
    /// SharedMemoryException
    /// </summary>
    [Serializable]
    public class SharedMemoryException : ApplicationException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public SharedMemoryException()
        {
        }
        /// <summary>
        /// Message passing constructor
        /// </summary>
        /// <param name="message">message to set</param>
        public SharedMemoryException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Inner exception passing consructor
        /// </summary>
        /// <param name="message">message to set</param>
        /// <param name="inner">inner exception</param>
        public SharedMemoryException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
