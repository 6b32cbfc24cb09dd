/*
 * Gives each kind of specification element (table, data type, segment, message) a lightweight
 * selectable filter. Each filter holds a Selected flag and a few descriptive values copied from
 * its definition. Every subclass has three constructors: an empty one for construction without
 * arguments, one that copies from a specification definition, and a copy constructor. The abstract
 * FilterType lets callers tell the kinds apart without type checks.
 */
namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Selected starts false. It is the only state shared by all filter kinds.
    /// </summary>
    public abstract class SimpleFilter
    {
        public bool Selected { get; set; } = false;

        /// <summary>
        /// Each subclass returns a fixed SpecificationFilterType value matching its kind.
        /// </summary>
        public abstract SpecificationFilterType FilterType { get; }
    }

    public class SimpleTableFilter : SimpleFilter
    {
        public SimpleTableFilter()
        { }

        /// <summary>
        /// Selected is always set. With null metadata, Id, Type and Name keep their defaults (null,
        /// null and the enum default).
        /// </summary>
        public SimpleTableFilter(Shared.Table.TableMetadata tableMetadata, bool selected)
        {
            Selected = selected;

            if (tableMetadata != null)
            {
                Id = tableMetadata.Id;
                Type = tableMetadata.Type;
                Name = tableMetadata.Name;
            }
        }

        /// <summary>
        /// A copy made this way has its own Selected flag, so toggling the copy does not affect the
        /// source. A null source gives an unselected filter with empty values.
        /// </summary>
        public SimpleTableFilter(SimpleTableFilter copy)
        {
            if (copy != null)
            {
                Selected = copy.Selected;
                Id = copy.Id;
                Type = copy.Type;
                Name = copy.Name;
            }
        }

        public string Id { get; set; }
        public Shared.Table.TableType Type { get; set; }
        public string Name { get; set; }

        public override SpecificationFilterType FilterType => SpecificationFilterType.Table;
    }

    public class SimpleDataTypeFilter : SimpleFilter
    {
        public SimpleDataTypeFilter()
        { }

        /// <summary>
        /// Takes its values from a FieldDefinition: DataType and Name come from that field
        /// definition.
        /// </summary>
        public SimpleDataTypeFilter(HL7.Specification.FieldDefinition fieldDefinition, bool selected)
        {
            Selected = selected;

            if (fieldDefinition != null)
            {
                DataType = fieldDefinition.DataType;
                Name = fieldDefinition.Name;
            }
        }

        public SimpleDataTypeFilter(SimpleDataTypeFilter copy)
        {
            if (copy != null)
            {
                Selected = copy.Selected;
                DataType = copy.DataType;
                Name = copy.Name;
            }
        }

        public string DataType { get; set; }
        public string Name { get; set; }

        public override SpecificationFilterType FilterType => SpecificationFilterType.DataType;
    }

    public class SimpleSegmentFilter : SimpleFilter
    {
        public SimpleSegmentFilter()
        { }

        /// <summary>
        /// ReportOrder is copied as-is. With a null definition it stays 0 and both names stay null.
        /// </summary>
        public SimpleSegmentFilter(HL7.Specification.SegmentDefinition segmentDefinition, bool selected)
        {
            Selected = selected;

            if (segmentDefinition != null)
            {
                Name = segmentDefinition.Name;
                LongName = segmentDefinition.LongName;
                ReportOrder = segmentDefinition.ReportOrder;
            }
        }

        public SimpleSegmentFilter(SimpleSegmentFilter copy)
        {
            if (copy != null)
            {
                Selected = copy.Selected;
                Name = copy.Name;
                LongName = copy.LongName;
                ReportOrder = copy.ReportOrder;
            }
        }

        public string Name { get; set; }
        public string LongName { get; set; }
        public int ReportOrder { get; set; }

        public override SpecificationFilterType FilterType => SpecificationFilterType.Segment;
    }

    public class SimpleMessageFilter : SimpleFilter
    {
        public SimpleMessageFilter()
        { }

        /// <summary>
        /// Keeps the message structure id, type and event description. A null definition leaves all
        /// three null but still applies Selected.
        /// </summary>
        public SimpleMessageFilter(HL7.Specification.MessageDefinition messageDefinition, bool selected)
        {
            Selected = selected;

            if (messageDefinition != null)
            {
                MsgStructID = messageDefinition.MsgStructID;
                MsgType = messageDefinition.MsgType;
                EventDesc = messageDefinition.EventDesc;
            }
        }

        public SimpleMessageFilter(SimpleMessageFilter copy)
        {
            if (copy != null)
            {
                Selected = copy.Selected;
                MsgStructID = copy.MsgStructID;
                MsgType = copy.MsgType;
                EventDesc = copy.EventDesc;
            }
        }

        public string MsgStructID { get; set; }
        public string MsgType { get; set; }
        public string EventDesc { get; set; }

        public override SpecificationFilterType FilterType => SpecificationFilterType.Message;
    }
}
