/*
 * Feeds the report control with the values of the report fields and keeps it in step with the
 * user's choices. DisplayData stores the values and hands the fields to the view. Each click on a
 * tab (report or data distribution) or on show all/subset writes that choice into the view and
 * calls RefreshEntries, which rebuilds the grid of the current tab from the stored values. The
 * view's menu request gets an Export entry whose CSV, Excel and PDF items all go through Export,
 * each with the matching view writer. RegisterView must run first, since every other member uses
 * the view it stores.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the report control: the values of the report fields in the filtered messages.
    /// </summary>
    public class ReportControlPresenter : PresenterBase
    {
        #region Constants

        /// <summary>
        /// How many rows the data distribution shows in subset mode: the ten most frequent distinct
        /// values.
        /// </summary>
        private const int SUBSET_COUNT = 10;

        #endregion

        #region Members

        private IReportControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Values of the last DisplayData. Every refresh recomputes from this list, so switching
        /// the tab or the show type needs no new data.
        /// </summary>
        private List<ReportValue> _reportValues = new List<ReportValue>();

        #endregion

        #region Events

        /// <summary>
        /// Raised when the user asks how to add a report field (the link shown while there is none).
        /// </summary>
        public event EventHandler<EventArgs> EmptyReportFields_Clicked;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IReportControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view and the handlers are set only when the base class accepted the view;
                // otherwise the presenter stays without a view.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.ShowAll_Clicked += View_ShowAll_Clicked;
                    _view.ShowSubset_Clicked += View_ShowSubset_Clicked;
                    _view.DataDistributionView_Clicked += View_DataDistributionView_Clicked;
                    _view.ReportView_Clicked += View_ReportView_Clicked;
                    _view.Actions_Needed += View_Actions_Needed;
                    _view.EmptyReportFields_Clicked += View_EmptyReportFields_Clicked;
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
            // Removes the same handlers RegisterView added, so a dropped view no longer calls into
            // this presenter. The null check lets it run when no view was registered.
            if (_view != null)
            {
                _view.ShowAll_Clicked -= View_ShowAll_Clicked;
                _view.ShowSubset_Clicked -= View_ShowSubset_Clicked;
                _view.DataDistributionView_Clicked -= View_DataDistributionView_Clicked;
                _view.ReportView_Clicked -= View_ReportView_Clicked;
                _view.Actions_Needed -= View_Actions_Needed;
                _view.EmptyReportFields_Clicked -= View_EmptyReportFields_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Shows the report of the messages.
        /// </summary>
        public void DisplayData(List<ReportField> reportFields, List<ReportValue> reportValues)
        {
            // The values are stored before the fields go to the view, because RefreshEntries reads
            // them to show the new data at once.
            _reportValues = reportValues;
            _view.ReportFields = reportFields;
            RefreshEntries();
        }
        #endregion

        #region Event handlers

        private void View_ShowAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The choice is kept in the view, not here, so this refresh and every later one
                // read it back from there.
                _view.ShowType = ShowType.All;
                RefreshEntries();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_ShowSubset_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowType = ShowType.Subset;
                RefreshEntries();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_DataDistributionView_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Switching the tab recomputes its grid, because the report and the distribution
                // are derived differently from the same values.
                _view.ReportTab = ReportTab.DataDistribution;
                RefreshEntries();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_ReportView_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ReportTab = ReportTab.Report;
                RefreshEntries();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_EmptyReportFields_Clicked(object sender, EventArgs e)
        {
            // Forwarded with this presenter as sender, so that its owner can react to the link.
            EmptyReportFields_Clicked?.Invoke(this, e);
        }

        private void View_Actions_Needed(object sender, ReportActionsNeededEventArgs e)
        {
            try
            {
                // The tab the menu was built for is stored as each item's Value, so the export
                // handler writes that tab's grid when the item is clicked. For example, a menu
                // opened on the distribution tab exports the distribution.
                MenuEntry export = new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblReportControl_MenuEntry_Export") };
                export.MenuEntries.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblReportControl_MenuEntry_ExportCSV"), Value = e.ReportTab, EventHandler = ExportCSV });
                export.MenuEntries.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblReportControl_MenuEntry_ExportExcel"), Value = e.ReportTab, EventHandler = ExportExcel });
                export.MenuEntries.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblReportControl_MenuEntry_ExportPDF"), Value = e.ReportTab, EventHandler = ExportPDF });
                e.Actions.Add(export);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void ExportCSV(MenuEntryEventArgs e)
        {
            // The Value is cast back to the tab stored when the menu was built.
            Export((ReportTab)e.MenuEntry.Value, "ttlReportControl_ExportCSV", DocumentPackageType.CSV, _view.ExportCSV);
        }

        private void ExportExcel(MenuEntryEventArgs e)
        {
            Export((ReportTab)e.MenuEntry.Value, "ttlReportControl_ExportExcel", DocumentPackageType.Excel, _view.ExportExcel);
        }

        private void ExportPDF(MenuEntryEventArgs e)
        {
            Export((ReportTab)e.MenuEntry.Value, "ttlReportControl_ExportPDF", DocumentPackageType.PDF, _view.ExportPDF);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Exports the grid of the tab into a file the user picks, waiting while the file is in use.
        /// </summary>
        private void Export(ReportTab reportTab, string titleResource, DocumentPackageType documentPackageType, Action<ReportTab, string> export)
        {
            try
            {
                // The user may cancel the dialog, which gives null or no entry; then nothing is
                // written.
                SaveDialogResult result = _view.ShowSaveDialog(ResourceUtil.GetResource(_resourceManager, titleResource), documentPackageType);

                if (result != null && result.SaveEntry != null)
                {
                    // The grid writes Excel's XML spreadsheet format, which Excel opens as .xls.
                    string fileName = documentPackageType == DocumentPackageType.Excel ? Path.ChangeExtension(result.LocalFullName, "xls") : result.LocalFullName;

                    // Each Retry checks the file again and Cancel leaves without exporting, so the
                    // loop ends only when the file is free or the user gives up.
                    while (FileUtil.FileInUse(fileName))
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlReportControl_TargetFileInUse");
                        string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblReportControl_TargetFileInUse"), fileName);
                        if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.RetryCancel)) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                    // The writer is the view method chosen by the menu item, called with the tab
                    // and the final file name.
                    export(reportTab, fileName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Shows the report values of the tab shown: in the report, all of them or the distinct ones; in the data distribution,
        /// each distinct value with its count and percentage, all of them or the most frequent ones.
        /// </summary>
        private void RefreshEntries()
        {
            if (_view.ReportTab == ReportTab.Report)
            {
                // Subset in the report tab shows each distinct value once, by the equality
                // ReportValue defines; All shows every stored value in stored order.
                _view.ReportValues = _view.ShowType == ShowType.All ? _reportValues : _reportValues.Distinct().ToList();
            }
            else
            {
                // Equal values are grouped, and each group's share of all values is given in whole
                // percent, rounded down by integer division: 3 of 7 values gives 300 / 7 = 42.
                // Groups are sorted by count, largest first. Subset mode keeps the first ten, and
                // int.MaxValue keeps them all. With no values there are no groups, so no division
                // takes place.
                _view.DataDistributionValues = _reportValues
                    .GroupBy(value => value, (value, values) => new DataDistributionValue { FieldValues = value.FieldValues, Count = values.Count(), Percent = values.Count() * 100 / _reportValues.Count })
                    .OrderByDescending(value => value.Count)
                    .Take(_view.ShowType == ShowType.All ? int.MaxValue : SUBSET_COUNT)
                    .ToList();
            }
        }

        #endregion
    }
}
