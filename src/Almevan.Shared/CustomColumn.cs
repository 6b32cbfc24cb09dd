/*
 * Describes one column of a custom grid and converts it to and from XML and JSON. Reading goes
 * through CustomTemplateReaderUtil, which builds a separate column that CopyProperties then copies
 * into this instance, so reading and the copy constructor share one copy path. Writing emits the
 * scalar fields as attributes and each possible value as a child element, in list order. Compare
 * checks every field, including the possible values pair by pair, so the same pairs in another
 * order make two columns differ.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// A column of a custom control grid (extra content of a profile, table, gap analysis …).
    /// </summary>
    public class CustomColumn : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// Names used by WriteXml; Key and Value are attributes of each PossibleValue child
        /// element, not of the column element itself.
        /// </summary>
        public const string XML_ATTRIBUTE_SEQUENCE = "Sequence";
        public const string XML_ATTRIBUTE_VISIBLE = "Visible";
        public const string XML_ATTRIBUTE_PRINTED = "Printed";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_TABLE_ID = "TableId";
        public const string XML_ATTRIBUTE_KEY = "Key";
        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ELEMENT_POSSIBLE_VALUE = "PossibleValue";

        #endregion

        #region Fields

        /// <summary>
        /// Stays null until PossibleValues is read or set, which lets CopyProperties and WriteXml
        /// tell a list that was never used from an empty one without creating it.
        /// </summary>
        private List<KeyValuePair<string, string>> _possibleValues;

        #endregion

        #region Constructors

        public CustomColumn() { }

        public CustomColumn(int sequence, string name, string displayName, CustomColumnType type, bool visible, bool printed)
        {
            Sequence = sequence;
            Name = name;
            DisplayName = displayName;
            Type = type;
            Visible = visible;
            Printed = printed;
        }

        public CustomColumn(CustomColumn copy)
        {
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        [JsonProperty]
        public int Sequence { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public string DisplayName { get; set; }

        [JsonProperty]
        public CustomColumnType Type { get; set; }

        [JsonProperty]
        public string TableId { get; set; }

        [JsonProperty]
        public bool Visible { get; set; }

        [JsonProperty]
        public bool Printed { get; set; }

        [JsonProperty]
        public List<KeyValuePair<string, string>> PossibleValues
        {
            get
            {
                // Creates an empty list on first read so callers can add pairs without a null
                // check; Compare creates it on both columns as a side effect.
                if (_possibleValues == null)
                {
                    _possibleValues = new List<KeyValuePair<string, string>>();
                }
                return _possibleValues;
            }
            set { _possibleValues = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Order of possible values matters: [(a,1),(b,2)] against [(b,2),(a,1)] has equal counts
        /// but differs at index 0, so the result is false. A null list and an empty one compare
        /// equal because both getters yield an empty list.
        /// </summary>
        public bool Compare(CustomColumn obj)
        {
            if (obj == null) return false;
            if (Sequence != obj.Sequence || Name != obj.Name || DisplayName != obj.DisplayName || Type != obj.Type || TableId != obj.TableId
                || Visible != obj.Visible || Printed != obj.Printed) return false;
            if (PossibleValues.Count != obj.PossibleValues.Count) return false;
            for (var i = 0; i < PossibleValues.Count; i++)
            {
                if (PossibleValues[i].Key != obj.PossibleValues[i].Key || PossibleValues[i].Value != obj.PossibleValues[i].Value)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A null copy leaves every field as it is. Possible values go into a new list, so adding
        /// to one column's list does not change the other.
        /// </summary>
        private void CopyProperties(CustomColumn copy)
        {
            if (copy != null)
            {
                Sequence = copy.Sequence;
                Name = copy.Name;
                DisplayName = copy.DisplayName;
                Type = copy.Type;
                TableId = copy.TableId;
                Visible = copy.Visible;
                Printed = copy.Printed;
                if (copy._possibleValues != null)
                {
                    PossibleValues = new List<KeyValuePair<string, string>>(copy._possibleValues);
                }
            }
        }

        public override string ToString()
        {
            // Only a null DisplayName falls back to Name; an empty one is returned as is.
            return DisplayName ?? Name;
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Acts only when the reader sits on, or skips to, an element; the column read there is
            // copied into this instance rather than replacing it.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var customColumn = CustomTemplateReaderUtil.ReadCustomColumn(reader);
                CopyProperties(customColumn);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_SEQUENCE, Sequence.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_VISIBLE, Visible.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PRINTED, Printed.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, DisplayName);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());
            // A column without a table gets no TableId attribute at all.
            if (!string.IsNullOrEmpty(TableId))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_TABLE_ID, TableId);
            }
            // Child elements come after every attribute, as XmlWriter requires attributes to be
            // written before element content.
            if (_possibleValues != null)
            {
                foreach (var possibleValue in _possibleValues)
                {
                    writer.WriteStartElement(XML_ELEMENT_POSSIBLE_VALUE);
                    writer.WriteAttributeString(XML_ATTRIBUTE_KEY, possibleValue.Key);
                    writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, possibleValue.Value);
                    writer.WriteEndElement();
                }
            }
        }

        #endregion
    }
}
