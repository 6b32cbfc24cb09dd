/*
 * Represents a segment end point identified by Id and Type, carrying a dictionary of properties
 * and a list of documents. Values go in as plain objects through SetProperty and come out through
 * GetProperty, or through GetProperty<T>, which converts each value via its text form. The copy
 * constructor builds a new item from an existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors
{

    public class BaseDataflowSegmentItem
    {
        private Dictionary<BaseDataflowSegmentItemPropertyType, object> _properties;
        private List<BaseOpenSaveEntry> _documents;

        public BaseDataflowSegmentItem()
        {
        }

        public BaseDataflowSegmentItem(string id, BaseDataflowSegmentItemType type)
        {
            this.Id = id;
            this.Type = type;
        }

        /// <summary>
        /// A null copy leaves every member at its default.
        /// </summary>
        public BaseDataflowSegmentItem(BaseDataflowSegmentItem copy)
        {
            this.CopyProperties(copy);
        }

        public string Id { get; set; }

        public string Uid { get; set; }

        public BaseDataflowSegmentItemType Type { get; set; }

        public Dictionary<BaseDataflowSegmentItemPropertyType, object> Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new Dictionary<BaseDataflowSegmentItemPropertyType, object>();
                }
                return _properties;
            }
            set
            {
                _properties = value;
            }
        }

        public bool ContainsProperty
        {
            get
            {
                return ((_properties != null) && (this.Properties.Count > 0));
            }
        }

        public List<BaseOpenSaveEntry> Documents
        {
            get
            {
                if (_documents == null)
                {
                    _documents = new List<BaseOpenSaveEntry>();
                }
                return _documents;
            }
            set
            {
                _documents = value;
            }
        }

        public bool ContainsDocument
        {
            get
            {
                return ((_documents != null) && (this.Documents.Count > 0));
            }
        }

        /// <summary>
        /// Adds or replaces, so setting a key twice keeps only the last value.
        /// </summary>
        public void SetProperty(BaseDataflowSegmentItemPropertyType property, object value)
        {
            this.Properties[property] = value;
        }

        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null value.
        /// </summary>
        public object GetProperty(BaseDataflowSegmentItemPropertyType property)
        {
            if (this.Properties.ContainsKey(property))
            {
                return this.Properties[property];
            }

            return null;
        }

        /// <summary>
        /// Converts through ToString and handles only string, bool, int and DateTime; any other T,
        /// or a missing or null property, yields default(T). Example: a stored int 42 read as
        /// string gives "42", and a stored string "42" read as int gives 42.
        /// </summary>
        public T GetProperty<T>(BaseDataflowSegmentItemPropertyType property)
        {
            T value = default(T);
            object tempValue = this.GetProperty(property);

            if (tempValue != null)
            {
                if (typeof(T) == typeof(string))
                {
                    value = (T)Convert.ChangeType(tempValue.ToString(), typeof(T));
                }
                else if (typeof(T) == typeof(bool))
                {
                    // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                    // whitespace; any other text throws FormatException.
                    value = (T)Convert.ChangeType(bool.Parse(tempValue.ToString()), typeof(T));
                }
                else if (typeof(T) == typeof(int))
                {
                    // int.Parse throws on text that is not a whole number within Int32 range, such
                    // as "4.5".
                    value = (T)Convert.ChangeType(int.Parse(tempValue.ToString()), typeof(T));
                }
                else if (typeof(T) == typeof(DateTime))
                {
                    DateTime parsedValue;
                    // Unlike the bool and int branches, a date that cannot be parsed returns
                    // default(DateTime) instead of throwing; parsing follows the current culture.
                    if (DateTime.TryParse(tempValue.ToString(), out parsedValue))
                    {
                        value = (T)Convert.ChangeType(parsedValue, typeof(T));
                    }
                }
            }

            return value;
        }

        private void CopyProperties(BaseDataflowSegmentItem copy)
        {
            if (copy != null)
            {
                this.Id = copy.Id;
                this.Uid = copy.Uid;
                this.Type = copy.Type;

                if (copy.ContainsProperty)
                {
                    // The dictionary itself is new, so adding or removing keys does not touch the
                    // source, but the stored value objects are shared with it.
                    this.Properties = new Dictionary<BaseDataflowSegmentItemPropertyType, object>(copy.Properties);
                }

                if (copy.ContainsDocument)
                {
                    // Each document goes through the BaseOpenSaveEntry constructor that takes an
                    // entry, and the results go into a new list not shared with the source.
                    this.Documents = copy.Documents.Select(p => new BaseOpenSaveEntry(p)).ToList();
                }
            }
        }
    }
}
