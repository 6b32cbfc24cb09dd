/*
 * Lists the kinds of tooltip the interface can show.
 */
namespace Almevan.Shared
{
    public enum ToolTipType
    {
        /// <summary>
        /// No values are given, so each member is numbered by its position from zero; inserting or
        /// reordering members renumbers the ones after it.
        /// </summary>
        GapAnalysisTriStateTreeView,
        GapAnalysisDesignateSendingApplication,
        GapAnalysisHideColumn,
        GapAnalysisSelectItemsToCompare,
        GapAnalysisFilter,
        SearchAndFilterDataFilterInfo,
        SearchAndFilterDataOrderInfo,
        SearchAndFilterDataDistributionInfo,
        MessageGapAnalysisGoToDifference,
        CloakXmlMultipleIds,
        GapAnalysisFiltersSelector,
        /// <summary>
        /// These underscore names are separate members from the look-alikes above, not aliases.
        /// </summary>
        GapAnalysis_DesignateSendingApplication,
        GapAnalysis_FiltersSelection,
        GapAnalysis_HideColumn,
        GapAnalysis_SelectItemsToCompare,
        HL7AddField,
        HL7DataFilter,
        HL7DataOrder
    }
}
