using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Report.ConformanceProfile
{
    /// <summary>
    /// What <see cref="ConformanceProfileExcelReport.CreateReport"/> writes: the selected elements of a specification, and where.
    /// </summary>
    public class CreateExcelReportArgs
    {
        #region Constructor
        public CreateExcelReportArgs(SimpleSpecificationFilter specificationFilter, string filePath)
        {
            SpecificationFilter = specificationFilter;
            FilePath = filePath;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The specification and the elements selected for the report.
        /// </summary>
        public SimpleSpecificationFilter SpecificationFilter { get; set; }

        /// <summary>
        /// The path of the Excel file to create.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The specification of the filter.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition
        {
            get
            {
                return SpecificationFilter != null ? SpecificationFilter.SpecificationDefinition : null;
            }
        }
        #endregion
    }
}
