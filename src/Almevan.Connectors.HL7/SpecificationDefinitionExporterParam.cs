/*
 * Carries the inputs of one export: the calling form, which is passed to the base, plus a
 * destination folder, a name, the specification to write, and a filter.
 */
using System.Windows.Forms;

namespace Almevan.Connectors.HL7 
{
    public class SpecificationDefinitionExporterParam : BaseParam
    {
        public SpecificationDefinitionExporterParam()
            : base()
        {
        }

        /// <summary>
        /// Every value is stored as given; none is checked for null or empty here.
        /// </summary>
        public SpecificationDefinitionExporterParam(Form callerForm, string folderPathDestination, string name,
                                                    BaseSpecificationDefinition specificationDefiniton,
                                                    BaseSimpleSpecificationFilter simpleSpecificationFilter)
            : base(callerForm)
        {
            FolderPathDestination = folderPathDestination;
            Name = name;
            SpecificationDefinition = specificationDefiniton;
            SimpleSpecificationFilter = simpleSpecificationFilter;
        }

        public string FolderPathDestination { get; set; }

        public string Name { get; set; }

        public BaseSpecificationDefinition SpecificationDefinition { get; set; }

        public BaseSimpleSpecificationFilter SimpleSpecificationFilter { get; set; }
    }
}
