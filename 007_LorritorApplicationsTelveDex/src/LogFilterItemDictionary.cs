/*
 * Keeps LogFilterItem objects under string keys in a DictionaryBase store and also records the
 * order in which keys arrive. The insert, set and remove hooks keep the m_aOrdered list in step
 * with the hashtable, so OrderedKeys can be walked in arrival order while Keys comes back in hash
 * order. The same hooks reject any key that is not exactly a string and any value that is not
 * exactly a LogFilterItem.
 */
using System;
using System.Collections;

namespace Lorritor.Applications.TelveDex
{
    #region LogFilterItem Dictionary Class
    // --------------------------------------------------------------------------
    //
    //	Business:	Logging
    //	Category:	LogFilterItemDictionary Class
    //  Function:   This module provides the LogFilterItemDictionary Class
    //
    // ---------------------------------------------------------------------------
    public class LogFilterItemDictionary : DictionaryBase
    {
        public LogFilterItemDictionary()
        {
        }

        // Methods
        public void Add(string key, LogFilterItem value)
        {
            // A duplicate key is ignored silently, so the first item stored under a name stays and
            // the ordered list never gets that key twice.
            if (!Contains(key))
                Dictionary.Add(key, value);
        }

        public bool Contains(string key)
        {
            return (Dictionary.Contains(key));
        }

        public void Remove(string key)
        {
            Dictionary.Remove(key);
        }

        // Indexer
        public LogFilterItem this[string key]
        {
            get
            {
                // A missing key gives null rather than an exception, because the underlying
                // hashtable returns null; callers in LogQueryResults test for that.
                return ((LogFilterItem)Dictionary[key]);
            }
            set
            {
                // Setting a key that is not yet present reaches OnSet with a null old value, which
                // is how such a key still enters the ordered list.
                Dictionary[key] = value;
            }
        }
        // Properties
        public ICollection Keys
        {
            get { return (Dictionary.Keys); }
        }

        /// <summary>
        /// Returns the list object itself, so anything done to it changes the order this dictionary
        /// keeps.
        /// </summary>
        public ArrayList OrderedKeys
        {
            get { return (m_aOrdered); }
        }

        public ICollection Values
        {
            get { return (Dictionary.Values); }
        }

        // Protected Method Overrides
        protected override void OnClear()
        {
            m_aOrdered.Clear();
            base.OnClearComplete();
        }

        protected override void OnInsert(Object key, Object value)
        {
            // The type tests compare exact types, so a subclass of LogFilterItem is refused.
            if (key.GetType() != typeof(System.String))
                throw new System.ArgumentException("key must be of type string.", "key");
            if (value.GetType() != typeof(Lorritor.Applications.TelveDex.LogFilterItem))
                throw new System.ArgumentException("value must be of type LogFilterItem.", "value");

            // OnInsert runs for Add before the entry is stored, so the key is appended once per
            // new entry.
            m_aOrdered.Add(key);
        }

        protected override void OnRemove(Object key, Object value)
        {
            if (key.GetType() != typeof(System.String))
                throw new System.ArgumentException("key must be of type string.", "key");
            if (value.GetType() != typeof(Lorritor.Applications.TelveDex.LogFilterItem))
                throw new System.ArgumentException("value must be of type LogFilterItem.", "value");

            m_aOrdered.Remove(key);
        }

        protected override void OnSet(
            Object key,
            Object oldValue,
            Object newValue)
        {
            if (key.GetType() != typeof(System.String))
                throw new System.ArgumentException("key must be of type string.", "key");
            // A null old value means the indexer is creating the entry rather than replacing one,
            // so only then is the key appended.
            if (oldValue == null)
                m_aOrdered.Add(key);
            else if (oldValue.GetType() != typeof(Lorritor.Applications.TelveDex.LogFilterItem))
                throw new System.ArgumentException("oldValue must be of type LogFilterItem.", "oldValue");
            if (newValue.GetType() != typeof(Lorritor.Applications.TelveDex.LogFilterItem))
                throw new System.ArgumentException("newValue must be of type LogFilterItem.", "newValue");
        }

        protected override void OnValidate(Object key, Object value)
        {
            if (key.GetType() != typeof(System.String))
                throw new System.ArgumentException("key must be of type string.", "key");
            if (value.GetType() != typeof(Lorritor.Applications.TelveDex.LogFilterItem))
                throw new System.ArgumentException("value must be of type LogFilterItem.", "value");
        }
        // Variables
        private ArrayList m_aOrdered = new ArrayList();
    }
    #endregion LogFilterItem Class
}
