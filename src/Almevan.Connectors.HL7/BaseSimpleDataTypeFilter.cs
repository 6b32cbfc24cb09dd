/*
 * A selectable filter entry for one data type, reporting the DataType filter kind.
 */
namespace Almevan.Connectors.HL7 
{
    public class BaseSimpleDataTypeFilter : BaseSimpleFilter 
    {
        public override BaseSpecificationFilterType FilterType 
        {
            get { return BaseSpecificationFilterType.DataType; }
        }

        public string DataType { get; set; }

        public string Name { get; set; }
    }
}
