/*
 * Manages the editable list of report fields, the XPaths whose values the report shows.
 * DisplayData wraps the given fields in a ReportFieldModel for the view to edit, and the add,
 * check-all and delete clicks change its Entries list in place. GetReportFields reads back only
 * the usable rows. AddReportFields adds XPaths from outside without duplicates, and files dropped
 * on the control are passed on as this presenter's own event. RegisterView must come before the
 * other calls.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the report field control: the XPaths whose values are reported.
    /// </summary>
    public class ReportFieldControlPresenter : PresenterBase
    {
        #region Members

        private IReportFieldControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IReportFieldControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view and the handlers are set only when the base class accepted the view.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.AddReportField_Clicked += View_AddReportField_Clicked;
                    _view.CheckAllReportFields_Clicked += View_CheckAllReportFields_Clicked;
                    _view.DeleteReportField_Clicked += View_DeleteReportField_Clicked;
                    _view.DeleteReportFields_Clicked += View_DeleteReportFields_Clicked;
                    _view.SearchAndFilterSettings_DragDrop += View_SearchAndFilterSettings_DragDrop;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            // Unhooks the same handlers RegisterView added; the null check lets it run when no
            // view was registered.
            if (_view != null)
            {
                _view.AddReportField_Clicked -= View_AddReportField_Clicked;
                _view.CheckAllReportFields_Clicked -= View_CheckAllReportFields_Clicked;
                _view.DeleteReportField_Clicked -= View_DeleteReportField_Clicked;
                _view.DeleteReportFields_Clicked -= View_DeleteReportFields_Clicked;
                _view.SearchAndFilterSettings_DragDrop -= View_SearchAndFilterSettings_DragDrop;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when search-and-filter rules files are dropped on the control.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        /// <summary>
        /// Adds a report field for each XPath that none of the report fields has yet.
        /// </summary>
        public void AddReportFields(IEnumerable<string> xPaths)
        {
            // XPaths already in the list are dropped first, then repeats within the input, and
            // ToList fixes the set before any row is added. For example, with "/a" present, the
            // input "/a", "/b", "/b" adds one row, "/b".
            foreach (string xPath in xPaths.Where(xPath => !_view.ReportField.Entries.Any(entry => entry.XPath == xPath)).Distinct().ToList())
            {
                _view.ReportField.Entries.Add(new ReportField { Enabled = true, XPath = xPath });
            }
        }

        /// <summary>
        /// Shows the report fields of a profile.
        /// </summary>
        public void DisplayData(SpecificationDefinitionXml specificationDefinition, List<ReportField> reportFields)
        {
            _view.SpecificationDefinition = specificationDefinition;
            // A new model replaces the old one, so the rows of a previous profile do not carry
            // over.
            _view.ReportField = new ReportFieldModel(reportFields);
        }

        /// <summary>
        /// Returns the enabled report fields that have an XPath.
        /// </summary>
        public List<ReportField> GetReportFields()
        {
            // Rows that are disabled or have no XPath, such as a row just added by the Add button,
            // are left out. Before any DisplayData the result is an empty list.
            return _view.ReportField != null ? _view.ReportField.Entries.Where(entry => entry.Enabled && !string.IsNullOrEmpty(entry.XPath)).ToList() : new List<ReportField>();
        }

        private void View_AddReportField_Clicked(object sender, EventArgs e)
        {
            // Adds a blank, enabled row for the user to type an XPath into.
            _view.ReportField.Entries.Add(new ReportField { Enabled = true });
        }

        private void View_CheckAllReportFields_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            foreach (ReportField reportField in _view.ReportField.Entries)
            {
                reportField.Enabled = e.IsChecked;
            }
            // Setting Enabled on each row adds or removes nothing, so ResetBindings raises a reset
            // ListChanged. The bound grid then redraws, and ReportFieldModel raises
            // Entries_Changed.
            _view.ReportField.Entries.ResetBindings();
        }

        private void View_DeleteReportField_Clicked(object sender, ObjectEventArgs e)
        {
            _view.ReportField.Entries.Remove(e.Object as ReportField);
        }

        private void View_DeleteReportFields_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlReportFieldControl_DeleteAllReportFields");
                string message = ResourceUtil.GetResource(_resourceManager, "lblReportFieldControl_DeleteAllReportFields");

                // With zero or one row the list is cleared at once; from two rows on, the user
                // must answer Yes first.
                if (_view.ReportField.Entries.Count < 2 || _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes)
                {
                    _view.ReportField.Entries.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            // Forwarded with this presenter as sender, for its owner to load the dropped files.
            SearchAndFilterSettings_DragDrop?.Invoke(this, e);
        }
        #endregion
    }
}
