/*
 * Contract for a conformance summary view that holds summary data and a grouping choice, asks
 * subscribers for grid actions, and can reset its grouping or export a report.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageConformanceSummaryControlView : IBaseView
    {
        event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;

        MessageConformanceSummaryModel Data { get; set; }
        MessageConformanceSummaryGroupByType SelectedGroupByType { get; set; }

        void ResetViewWithGroupByType(MessageConformanceSummaryGroupByType groupByType);
        void ExportReport();

    }
}
