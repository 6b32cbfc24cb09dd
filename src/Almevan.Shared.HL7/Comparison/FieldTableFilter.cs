/*
 * Identifies a field and up to two table ids, mapped to XML attributes for XmlSerializer.
 */
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Comparison
{
    public class FieldTableFilter
    {
        #region Constructors

        public FieldTableFilter()
        { }

        /// <summary>
        /// TableId2 is left null by this constructor.
        /// </summary>
        public FieldTableFilter(string tableId1, string field)
        {
            TableId1 = tableId1;
            Field = field;
        }

        /// <summary>
        /// Copies the three strings. A null source leaves every property null.
        /// </summary>
        public FieldTableFilter(FieldTableFilter copy)
        {
            if (copy != null)
            {
                TableId1 = copy.TableId1;
                TableId2 = copy.TableId2;
                Field = copy.Field;
            }
        }

        #endregion Constructors

        #region Public Properties

        [XmlAttribute(AttributeName = "TableId1")]
        public string TableId1 { get; set; }

        [XmlAttribute(AttributeName = "TableId2")]
        public string TableId2 { get; set; }

        [XmlAttribute(AttributeName = "Field")]
        public string Field { get; set; }

        #endregion Public Properties
    }
}
