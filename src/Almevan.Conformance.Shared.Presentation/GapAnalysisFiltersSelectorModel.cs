using System.Collections.Generic;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// The choice of the gap analysis filters: one of the predefined flows, or a custom filters file
    /// (from the recent ones or browsed), and whether it becomes the default choice.
    /// </summary>
    public class GapAnalysisFiltersSelectorModel
    {
        #region Properties

        /// <summary>
        /// The name of the left specification compared.
        /// </summary>
        public string LeftSpecificationName { get; set; }

        /// <summary>
        /// The name of the right specification (or messages) compared.
        /// </summary>
        public string RightSpecificationName { get; set; }

        /// <summary>
        /// What the right side of the comparison is (a specification, or messages).
        /// </summary>
        public LogReferenceSelectionType RightSpecificationType { get; set; }

        /// <summary>
        /// The filters chosen.
        /// </summary>
        public GapAnalysisFiltersType SelectedGapAnalysisFiltersType { get; set; }

        /// <summary>
        /// The file of the custom filters, when <see cref="SelectedGapAnalysisFiltersType"/> is <see cref="GapAnalysisFiltersType.Custom"/>.
        /// </summary>
        public string GapAnalysisFiltersTypeCustomFilename { get; set; }

        /// <summary>
        /// Whether the choice becomes the default filters of the next gap analyses.
        /// </summary>
        public bool UseAsDefaultGapAnalysisFilters { get; set; }

        /// <summary>
        /// The custom filters files opened lately.
        /// </summary>
        public List<string> RecentFilterFiles { get; set; }

        #endregion
    }
}
