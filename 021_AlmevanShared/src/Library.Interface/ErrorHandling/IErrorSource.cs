namespace Almevan.Shared
{
    public enum ToolTipType
    {
        GapAnalysisTriStateTreeView,
        GapAnalysisDesignateSendingApplication,
        GapAnalysisHideColumn,
        GapAnalysisSelectItemsToCompare,
        GapAnalysisFilter,
        SearchAndFilterDataFilterInfo,
        SearchAndFilterDataOrderInfo,
        SearchAndFilterDataDistributionInfo,
        MessageGapAnalysisGoToDifference,
        CloakXmlMultipleIds
    }
}
