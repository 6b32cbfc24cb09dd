/*
 * Wraps a TableEntry so that a UI can edit its Value, Description, Comment and custom properties,
 * raising Data_Changed for each real change. Each setter writes the new value first and then
 * raises the event with the old and new values. If a handler sets Cancelled, the setter writes the
 * old value back. The three built-in setters do nothing while IsReadOnly is true, and raise events
 * only once CreationHandled is true. Custom properties are found by reflection on the wrapped
 * entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Almevan.Shared.Table;

namespace Almevan.Shared.UI.Presentation
{
    public class TableEntryModel:ICustomColumnEntryModel
    {
        #region "Fields"

        /// <summary>
        /// These names are passed as the property name in DataChangedEventArgs, so handlers can
        /// tell which field changed.
        /// </summary>
        public static String PROPERTY_VALUE = "Value";
        public static String PROPERTY_DESCRIPTION = "Description";
        public static String PROPERTY_COMMENT = "Comment";
        private TableEntry _tableEntry;

        #endregion

        #region "Events"

        public event EventHandler<DataChangedEventArgs> Data_Changed;

        #endregion

        #region "Constructors"

        /// <summary>
        /// CreationHandled stays false here, so setters on a model built this way change the entry
        /// without raising Data_Changed.
        /// </summary>
        public TableEntryModel()
        {
            this._tableEntry = new TableEntry();
        }
        
        /// <summary>
        /// The entry created by this() is replaced at once. A null tableEntry leaves _tableEntry
        /// null, so getters return empty strings (Count returns null) and setters do nothing.
        /// </summary>
        public TableEntryModel(TableEntry tableEntry, bool isReadOnly):this()
        {
            CreationHandled = true;

            _tableEntry = tableEntry;
            this.IsReadOnly = isReadOnly;
        }

        #endregion

        #region "Methods"

        public TableEntry GetObjectFromModel()
        {
            return this._tableEntry;
        }
        #endregion

        #region "Properties"

        public bool IsReadOnly
        {
            get;
            set;
        }

        public bool CreationHandled
        {
            get;
            set;
        }

        public Dictionary<String, String> CustomPropertyValues
        {
            get
            {
                if (_tableEntry != null)
                {
                    // The lookup runs on every access. It yields null when the entry's type has no
                    // such property or its value is not a Dictionary<String, String>.
                    PropertyInfo pi = _tableEntry.GetType().GetProperty("CustomPropertyValues");
                    if (pi != null)
                    {
                        return pi.GetValue(_tableEntry, null) as Dictionary<String, String>;
                    }
                }
                return null;
            }
        }

        public String Value
        {
            set
            {
                // Null is turned into an empty string so that Equals can be called on it. For
                // example, setting null while Value is "" changes nothing and raises no event.
                value = value == null ? String.Empty : value;
                if (_tableEntry != null && !IsReadOnly && !value.Equals(_tableEntry.Value))
                {
                    String oldValue = _tableEntry.Value;
                    _tableEntry.Value = value;
                    if (CreationHandled)
                    {
                        DataChangedEventArgs args = new DataChangedEventArgs(this, PROPERTY_VALUE, oldValue, _tableEntry.Value);
                        OnData_Changed(PROPERTY_VALUE, args);
                        if (args.Cancelled)
                        {
                            // The value restored is whatever args.OldValue holds after the
                            // handlers return, so a handler that changes OldValue decides what is
                            // written back.
                            this._tableEntry.Value = (string)args.OldValue;
                        }
                    }
                }
            }
            get
            {
                if (_tableEntry != null)
                {
                    return _tableEntry.Value;
                }
                return String.Empty;
            }
        }

        public String Description
        {
            set
            {
                value = value == null ? String.Empty : value;
                if (_tableEntry != null && !IsReadOnly && !value.Equals(_tableEntry.Description))
                {
                    String oldValue = _tableEntry.Description;
                    _tableEntry.Description = value;
                    if (CreationHandled)
                    {
                        DataChangedEventArgs args = new DataChangedEventArgs(this, PROPERTY_DESCRIPTION, oldValue, _tableEntry.Description);
                        OnData_Changed(PROPERTY_DESCRIPTION, args);
                        if (args.Cancelled)
                        {
                            this._tableEntry.Description = (string)args.OldValue;
                        }
                    }
                }
            }
            get
            {
                if (_tableEntry != null)
                {
                    return _tableEntry.Description;
                }
                return String.Empty;
            }
        }
        
        public String Comment
        {
            set
            {
                value = value == null ? String.Empty : value;
                if (_tableEntry != null && !IsReadOnly && !value.Equals(_tableEntry.Comment))
                {
                    String oldValue = _tableEntry.Comment;
                    _tableEntry.Comment = value;
                    if (CreationHandled)
                    {
                        DataChangedEventArgs args = new DataChangedEventArgs(this, PROPERTY_COMMENT, oldValue, _tableEntry.Comment);
                        OnData_Changed(PROPERTY_COMMENT, args);
                        if (args.Cancelled)
                        {
                            this._tableEntry.Comment = (string)args.OldValue;
                        }
                    }
                }
            }
            get
            {
                if (_tableEntry != null)
                {
                    return _tableEntry.Comment;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Unlike the other getters, this returns null, not an empty string, when there is no entry
        /// or no count.
        /// </summary>
        public String Count
        {
            get
            {
                if (_tableEntry != null)
                {
                    return _tableEntry.Count;
                }
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Clears the count directly, without raising Data_Changed.
        /// </summary>
        public void ResetCount()  
        {
            if (_tableEntry != null)
            {
                _tableEntry.Count = null;
            }
        }

        /// <summary>
        /// Returns an empty string for both a missing key and a missing dictionary, so callers
        /// cannot tell these apart from a stored empty value.
        /// </summary>
        public String GetCustomPropertyValue(String key)
        {
            if (CustomPropertyValues != null && CustomPropertyValues.ContainsKey(key))
            {
                return CustomPropertyValues[key];
            }
            return String.Empty;
        }

        /// <summary>
        /// Unlike the built-in setters, this checks neither IsReadOnly nor CreationHandled before
        /// changing the dictionary and raising the event.
        /// </summary>
        public void SetCustomPropertyValue(String key, String value)
        {
            if (CustomPropertyValues != null)
            {
                bool updatedCustomProperty = false;
                String oldValue = string.Empty;
                if (!CustomPropertyValues.ContainsKey(key)) 
                {
                    // A new key is added only with a non-empty value. An existing key can still be
                    // set to null or to an empty string.
                    if(!String.IsNullOrEmpty(value))
                    {
                        CustomPropertyValues.Add(key, value);
                        updatedCustomProperty = true;
                    }
                }
                else
                {
                    oldValue = CustomPropertyValues[key];

                    // The != operator on strings compares their content, so assigning an equal
                    // string raises no event.
                    if(oldValue != value)
                    {
                        CustomPropertyValues[key] = value;
                        updatedCustomProperty = true;
                    }
                }

                if (updatedCustomProperty)
                {
                    // For a newly added key, oldValue is still string.Empty.
                    DataChangedEventArgs args = new DataChangedEventArgs(this, key, oldValue, value, false);
                    OnData_Changed(key, args);
                    if (args.Cancelled)
                    {
                        // A cancelled addition is not removed. If key "A" was absent and was set
                        // to "x", a cancel leaves "A" mapped to "".
                        CustomPropertyValues[key] = oldValue;
                    }
                }
            }
        }
        
        #region Event Methods

        /// <summary>
        /// The sender passed to handlers is the property name or key, not this model. The model
        /// itself travels inside the event args.
        /// </summary>
        private void OnData_Changed(object sender, DataChangedEventArgs e)
        {
            // Handlers run synchronously, so every setter reads Cancelled only after all handlers
            // have returned.
            if (Data_Changed != null)
                Data_Changed(sender, e);
        }

        #endregion
    }
}
