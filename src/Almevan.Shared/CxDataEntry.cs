/*
 * Holds one cell of a table: its row and column position, its text value and a validity flag, and
 * round-trips these as XML attributes. The owning row is kept only in memory, and ColumnName and
 * Table are looked up through it. An entry read from XML therefore reports an empty column name
 * and no table until a caller assigns Row.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public class CxDataEntry  : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ROW_INDEX = "RowIndex";
        public const string XML_ATTRIBUTE_COLUMN_INDEX = "ColumnIndex";
        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ATTRIBUTE_IS_VALID = "IsValid";

        public CxDataEntry()
        {

        }

        /// <summary>
        /// RowIndex is copied from the row once here, so a later change to the row's index is not
        /// reflected in this entry.
        /// </summary>
        public CxDataEntry(CxDataRow row, string value, bool isValid, int columnIndex)
        {
            Row = row;
            Value = value;
            IsValid = isValid;
            ColumnIndex = columnIndex;

            if (Row != null)
                RowIndex = Row.RowIndex;
        }

        #region Serializable Properties

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        public string Value { get; set; }

        public bool IsValid { get; set; }

        #endregion

        #region Cache Properties

        public CxDataRow Row { get; set; }

        /// <summary>
        /// Resolves the name through the owning row using ColumnIndex; without a row it yields an
        /// empty string rather than null.
        /// </summary>
        public string ColumnName
        {
            get
            {
                if (Row == null)
                {
                    return string.Empty;
                }

                return Row.GetColumnName(ColumnIndex);
            }
        }

        public CxDataTable Table
        {
            get
            {
                if (Row == null)
                {
                    return null;
                }

                return Row.Table;
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return Value ?? string.Empty;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement because a self-closing element has no end tag,
                // and calling ReadEndElement on it would fail.
                bool isEmpty = reader.IsEmptyElement;

                // read our field info
                RowIndex = reader[XML_ATTRIBUTE_ROW_INDEX].TryParseInt();
                ColumnIndex = reader[XML_ATTRIBUTE_COLUMN_INDEX].TryParseInt();

                Value = reader[XML_ATTRIBUTE_VALUE];                    // NOT string.IsEmpty by design
                IsValid = reader[XML_ATTRIBUTE_IS_VALID].TryParseBool(true);

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Any child elements are skipped; only the attributes carry data.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes attributes only; the caller supplies the enclosing element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ROW_INDEX, RowIndex.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_INDEX, ColumnIndex.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, XmlUtil.SanitizeXmlString(Value));
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_VALID, IsValid.ToString());
        }

        #endregion
    }
}
