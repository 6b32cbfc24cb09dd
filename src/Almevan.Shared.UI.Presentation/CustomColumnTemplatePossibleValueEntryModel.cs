/*
 * Holds one editable key/value pair for a custom column template and reports each change through
 * DataChanged, passing the property name and the old and new values. Handlers can set Cancelled on
 * the event args, and the setter then puts the args' OldValue back into the pair. Events are
 * raised only while CreationHandled is true, and only the pair constructor sets it.
 * GetObjectFromModel returns the pair as it currently stands.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    public class CustomColumnTemplatePossibleValueEntryModel
    {
        #region Data

        public static string PROPERTY_KEY = "Key";
        public static string PROPERTY_VALUE = "Value";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomColumnTemplatePossibleValueEntryModel"/> class.
        /// </summary>
        public CustomColumnTemplatePossibleValueEntryModel()
        {
            // The default pair has null Key and Value, so the getters return null until they are
            // set. Setting Key to null on such an instance stores "", because "" does not equal
            // the null default.
            _possibleValue = new KeyValuePair<string, string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomColumnTemplatePossibleValueEntryModel"/> class.
        /// </summary>
        public CustomColumnTemplatePossibleValueEntryModel(KeyValuePair<string, string> possibleValue)
        {
            // Changes made after this constructor raise DataChanged. The parameterless constructor
            // leaves the flag false, so its changes stay silent until a caller sets the flag.
            this.CreationHandled = true;
            _possibleValue = possibleValue;
        }

        #endregion

        #region Global Data

        private KeyValuePair<string, string> _possibleValue;

        #endregion

        #region Events

        public event EventHandler<DataChangedEventArgs> DataChanged;

        #endregion

        #region Misc

        public bool CreationHandled { get; set; } // Property used to prevent events from being raised before the object is created

        #endregion

        #region IGeneratorEntryModel

        public string Key
        {
            get { return _possibleValue.Key; }
            set
            {
                // Null is turned into "" before the comparison, so Equals is never called on null
                // and the stored text is never null after a set.
                value = value ?? "";

                // Assigning the current text does nothing: the pair is not rebuilt and no event is
                // raised.
                if (!value.Equals(_possibleValue.Key))
                {
                    string oldValue = _possibleValue.Key;
                    // KeyValuePair cannot be changed in place, so a new pair is built that keeps
                    // the current Value.
                    _possibleValue = new KeyValuePair<string, string>(value, _possibleValue.Value);

                    if (this.CreationHandled)
                    {
                        DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_KEY, oldValue, _possibleValue.Key);
                        // The property name is passed as the sender, and this model goes into the
                        // event args. Handlers already see the new key while they run.
                        this.OnDataChanged(PROPERTY_KEY, e);

                        if (e.Cancelled)
                        {
                            // The rollback happens after every handler has run, so a handler that
                            // cancels has already seen the new value.
                            _possibleValue = new KeyValuePair<string, string>((string)e.OldValue, _possibleValue.Value);
                        }
                    }
                }
            }
        }

        public string Value
        {
            get { return _possibleValue.Value; }
            set
            {
                value = value ?? "";

                if (!value.Equals(_possibleValue.Value))
                {
                    string oldValue = _possibleValue.Value;
                    // A new pair is built that keeps the current Key, as in the Key setter.
                    _possibleValue = new KeyValuePair<string, string>(_possibleValue.Key, value);

                    if (this.CreationHandled)
                    {
                        DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_VALUE, oldValue, _possibleValue.Value);
                        this.OnDataChanged(PROPERTY_VALUE, e);

                        if (e.Cancelled)
                        {
                            // This restores the Value side only and leaves the key untouched.
                            _possibleValue = new KeyValuePair<string, string>(_possibleValue.Key, (string)e.OldValue);
                        }
                    }
                }
            }
        }

        public KeyValuePair<string, string> GetObjectFromModel()
        {
            return _possibleValue;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The sender is whatever the caller passes; both setters pass the property name constant
        /// rather than the model.
        /// </summary>
        protected void OnDataChanged(object sender, DataChangedEventArgs e)
        {
            if (this.DataChanged != null)
            {
                this.DataChanged(sender, e);
            }
        }

        #endregion
    }
}
