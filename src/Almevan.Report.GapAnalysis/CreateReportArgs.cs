using System.Collections.Generic;
using Almevan.Report.GapAnalysis.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Report.GapAnalysis
{
    /// <summary>
    /// What <see cref="GapAnalysisReport.CreateReport"/> writes: the two compared specifications, their differences,
    /// the rows left by the filters and the visible columns.
    /// </summary>
    public class CreateReportArgs
    {
        #region Properties
        /// <summary>
        /// The path of the Excel file to create.
        /// </summary>
        public string FilePath { get; set; }

        public LibraryDocument ReferenceLibraryDocument { get; set; }

        public LibraryDocument QueryLibraryDocument { get; set; }

        public SpecificationDefinition ReferenceSpecificationDefinition { get; set; }

        public SpecificationDefinition QuerySpecificationDefinition { get; set; }

        public GapAnalysisDifferences GapAnalysisDifferences1 { get; set; }

        public GapAnalysisDifferences GapAnalysisDifferences2 { get; set; }

        public bool CompareFieldByPosition { get; set; }

        public bool IncludeDataColumn { get; set; }

        public HashSet<int> FilteredTriggerEventEntryIndexes { get; set; }

        public HashSet<int> FilteredSegmentEntryIndexes { get; set; }

        public HashSet<int> FilteredFieldEntryIndexes { get; set; }

        public HashSet<int> FilteredTableEntryIndexes { get; set; }

        public ReportColumnSelection ColumnSelection { get; set; }

        /// <summary>
        /// The name of the reference (left) specification: its library document's name, else a generic label.
        /// </summary>
        public string LeftSpecificationName
        {
            get
            {
                return ReferenceLibraryDocument != null ? ReferenceLibraryDocument.Name
                    : ResourceUtil.GetResource(Resource.ResourceManager, "lblLeftSpecificationDefinitionName");
            }
        }

        /// <summary>
        /// The name of the queried (right) specification: its library document's name, else a generic label.
        /// </summary>
        public string RightSpecificationName
        {
            get
            {
                return QueryLibraryDocument != null ? QueryLibraryDocument.Name
                    : ResourceUtil.GetResource(Resource.ResourceManager, "lblRightSpecificationDefinitionName");
            }
        }
        #endregion
    }
}
