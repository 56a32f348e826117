using System;
using System.Collections.Generic;

namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// This class provide Key/Value members that are suitable to be
    /// used with the Combo Box Control. The members: Key and Value
    /// are encapsulated in a class called CTransNameValuePair.
    /// </summary>
    public class CTransNameValuePair
    {
        /// <summary>
        /// Immutable key/value item for combo boxes, where Key is the language id and Value its
        /// display text.
        /// </summary>
        private string m_Key;
        private string m_Val;
        /// <summary>
        /// Constructor function taking a key and a value.
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Val"></param>
        public CTransNameValuePair(string Key, string Val) 
        {
            m_Key = Key;
            m_Val = Val;
        }
        /// <summary>
        /// Read only property that returns the combobox key.
        /// </summary>
        public string Key
        {
            get { 
                return m_Key;
            }
        }
        /// <summary>
        /// Read only property that returns the combobox value.
        /// </summary>
        public string Value
        {
            get { 
                return m_Val;
            }
        }
    }
    /// <summary>
    /// A container of multiple key/value pairs.
    /// </summary>
    public class CTransCollection : System.Collections.CollectionBase
    { 
        /// <summary>
        /// Constructor function.
        /// </summary>
        public CTransCollection() {}
        /// <summary>
        /// Get/Set the collection by Index.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public CTransNameValuePair this[int Index]
        {
            get
            {
                // The cast throws if a different type was stored through the untyped IList
                // interface.
                return (CTransNameValuePair)(List[Index]);
            }
            set
            {
                List[Index] = value;
            }
        }
        /// <summary>
        /// Add CtransNameValuePair to the collection.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int Add(CTransNameValuePair obj)
        {
            // Returns the zero-based index at which the item was added.
            return(List.Add(obj));
        }
        /// <summary>
        /// Returns the index position of the CTransNameValuePair object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int IndexOf(CTransNameValuePair obj)
        {
            // Equality is by reference, since CTransNameValuePair does not override Equals; a new
            // pair with the same key and value is not found.
            return(List.IndexOf(obj));
        }
        /// <summary>
        /// Insert a CTransNameValuePair.
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="obj"></param>
        public void Insert(int Index, CTransNameValuePair obj)
        {
            List.Insert(Index, obj);
        }
        /// <summary>
        /// Removes the CTransNameValuePair.
        /// </summary>
        /// <param name="obj"></param>
        public void Remove(CTransNameValuePair obj)
        {
            List.Remove(obj);
        }
        /// <summary>
        /// Returns whether the collection contains the CTransNameValuePair object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool Contains(CTransNameValuePair obj)
        {
            return(List.Contains(obj));
        }
    }
}
