/*
 * A selectable filter entry for one segment, given by name and long name, reporting the Segment
 * filter kind.
 */
namespace Almevan.Connectors.HL7
{
    public class BaseSimpleSegmentFilter : BaseSimpleFilter
    {
        public override BaseSpecificationFilterType FilterType
        {
            get { return BaseSpecificationFilterType.Segment; }
        }

        public string Name { get; set; }

        public string LongName { get; set; }
    }
}
