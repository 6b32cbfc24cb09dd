using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The possible display tabs for the report results.
    /// </summary>
    public enum ReportTab
    {
        /// <summary>
        /// A chart of the data is to be displayed.
        /// </summary>
        Chart,
        /// <summary>
        /// The data distribution results are to be displayed.
        /// </summary>
        DataDistribution,
        /// <summary>
        /// A formatted report is to be displayed.
        /// </summary>
        Report,
    }
    /// <summary>
    /// Interface for a view that supports report creation.
    /// </summary>
    public interface IReportControlView : IBaseView
    {
        /// <summary>
        /// Called when the Report tab empty filters was clicked.
        /// </summary>
        event EventHandler<EventArgs> EmptyReportFields_Clicked;
        /// <summary>
        /// Called when the copy to clipboard button is clicked.
        /// </summary>
        event EventHandler<EventArgs> CopyToClipboard_Clicked;
        /// <summary>
        /// Called when the Report tab show subset of message button was clicked.
        /// </summary>
        event EventHandler<EventArgs> ShowSubset_Clicked;
        /// <summary>
        /// Called when the Report tab show all messages in the file was clicked.
        /// </summary>
        event EventHandler<EventArgs> ShowAll_Clicked;
        /// <summary>
        /// Called when the chart button is clicked.
        /// </summary>
        event EventHandler<EventArgs> ChartView_Clicked;
        /// <summary>
        /// Called when the data distribution button is clicked.
        /// </summary>
        event EventHandler<EventArgs> DataDistributionView_Clicked;
        /// <summary>
        /// Called when report is clicked.
        /// </summary>
        event EventHandler<EventArgs> ReportView_Clicked;
        /// <summary>
        /// Called when the ReportPresenter needs information.
        /// </summary>
        event EventHandler<ReportActionsNeededEventArgs> Actions_Needed;
        /// <summary>
        /// Gets/sets the currently selected ReportTab.
        /// </summary>
        ReportTab ReportTab { get; set; }
        /// <summary>
        /// Gets/sets the currently selected ShowType.
        /// </summary>
        ShowType ShowType { get; set; }
        /// <summary>
        /// Sets the report fields to the view.
        /// </summary>
        List<ReportField> ReportFields { set; }
        /// <summary>
        /// Sets the report values to the view.
        /// </summary>
        List<ReportValue> ReportValues { set; }
        /// <summary>
        /// Sets the data distribution values to the view.
        /// </summary>
        List<DataDistributionValue> DataDistributionValues { set; }
        /// <summary>
        /// Exports the current report to the specified Excel file.
        /// </summary>
        /// <param name="filename">The file to save the report to.</param>
        void ExportExcel(ReportTab reportTab, string filename);
        /// <summary>
        /// Prints the current report to the specified PDF file.
        /// </summary>
        /// <param name="filename">The file to save the report to.</param>
        void ExportPDF(ReportTab reportTab, string filename);
        /// <summary>
        /// Prints the current report to the specified CSV file.
        /// </summary>
        /// <param name="filename">The file to save the report to.</param>
        void ExportCSV(ReportTab reportTab, string filename);
    }
}
