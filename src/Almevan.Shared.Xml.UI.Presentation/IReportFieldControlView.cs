using System;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Interface for a view that supports creating report clauses.
    /// </summary>
    public interface IReportFieldControlView : IBaseView
    {
        /// <summary>
        /// Called when elements are dragged and dropped into the view.
        /// </summary>
        event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;
        /// <summary>
        /// Called when the ReportFields are changed.
        /// </summary>
        event EventHandler<EventArgs> ReportFields_Changed;
        /// <summary>
        /// Called when a report field should be added.
        /// </summary>
        event EventHandler<EventArgs> AddReportField_Clicked;
        /// <summary>
        /// Called when all report fields should be checked/unchecked.
        /// </summary>
        event EventHandler<CheckAllClickedEventArgs> CheckAllReportFields_Clicked;
        /// <summary>
        /// Called when a report field should be deleted.
        /// </summary>
        event EventHandler<ObjectEventArgs> DeleteReportField_Clicked;
        /// <summary>
        /// Called when all the report fields should be deleted.
        /// </summary>
        event EventHandler<EventArgs> DeleteReportFields_Clicked;
        /// <summary>
        /// Gets/sets the SpecificationDefinitionXml for the view.
        /// </summary>
        SpecificationDefinitionXml SpecificationDefinition { get; set; }
        /// <summary>
        /// Gets/sets the report fields displayed in the view.
        /// </summary>
        ReportFieldModel ReportField { get; set; }

    }
}
