/*
 * A selectable filter entry for one table, given by identifier, table type and name, reporting the
 * Table filter kind.
 */
namespace Almevan.Connectors.HL7
{
    public class BaseSimpleTableFilter : BaseSimpleFilter
    {
        public override BaseSpecificationFilterType FilterType
        {
            get { return BaseSpecificationFilterType.Table; }
        }

        public string Id { get; set; }

        public BaseTableType Type { get; set; }

        public string Name { get; set; }
        
    }
}
