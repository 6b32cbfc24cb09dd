/*
 * Compares the messages of two logs, one per side, and shows the compared pairs a page at a time.
 * The view's Compare or Refresh starts loading both selected logs. Once both report they are
 * finished, the pairs are built by position or by identifying fields, with settings taken from the
 * options model `_config`. The pairs are kept in `_comparisonEntries` for display and in
 * `_comparisonResults` for the report, and both lists are replaced together. The pair menu, drag
 * and drop, the options dialog and saved configuration files all change `_config` and then either
 * compare again or mark the results as needing a refresh. Reports are written from the last
 * comparison's configuration and selections, not from the current ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Report.MessageComparison;
using Almevan.ServerAdapter;
using Almevan.Shared.Entity;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the message gap analysis: the messages of two logs (one per side) are loaded and compared
    /// by position or by identifying fields, with the options of the configuration; the compared pairs are shown
    /// a page at a time, with the counts of changed, unmatched and identical messages.
    /// </summary>
    public class MessageGapAnalysisControlPresenter : PresenterBase
    {
        #region Constants

        /// <summary>
        /// Number of pairs on one view page. Page numbers and row indexes are derived from it: a
        /// displayed index i sits on page i / 50 + 1 at row i % 50.
        /// </summary>
        private const int PAGE_SIZE = 50;

        #endregion

        #region Members

        /// <summary>
        /// Set only when base registration succeeds. Every handler assumes it is non-null, so
        /// handlers must not run before RegisterView.
        /// </summary>
        private IMessageGapAnalysisControlView _view;
        private ResourceManager _resourceManager;
        private FileSelectorControlPresenter _fileSelectorControlPresenter1;
        private FileSelectorControlPresenter _fileSelectorControlPresenter2;
        /// <summary>
        /// Current options. Replaced as a whole by the options dialog and by a loaded
        /// configuration, but edited in place by the pair menu actions through its identification
        /// and filter models.
        /// </summary>
        private MessageGapAnalysisConfigModel _config = new MessageGapAnalysisConfigModel();
        /// <summary>
        /// Pairs shown in the view, in the order the comparator produced them. They are filled in
        /// the same order as `_comparisonResults`, and the two lists are swapped in together by
        /// Compare.
        /// </summary>
        private List<HL7MessageComparisonEntry> _comparisonEntries = new List<HL7MessageComparisonEntry>();
        private List<MessageComparisonResult> _comparisonResults = new List<MessageComparisonResult>();
        /// <summary>
        /// Configuration of the last finished comparison. The report uses it, so the report matches
        /// the shown results even after the options have changed.
        /// </summary>
        private MessageComparisonConfiguration _comparisonConfiguration;
        /// <summary>
        /// Non-null only when the last comparison reported that the difference limit was reached.
        /// It drives the warning and goes into the report.
        /// </summary>
        private LimitReachedArguments _limitReachedArguments;
        /// <summary>
        /// Set when the matching side reports its loading is finished. They are reset at each
        /// Compare, and the comparison runs only once both are true.
        /// </summary>
        private bool _loaded1;
        private bool _loaded2;
        /// <summary>
        /// Selections the last comparison was built from. They are kept apart from the view's
        /// current selections, which the user may change before writing a report.
        /// </summary>
        private LogReferenceSelectionModel _comparedSelection1;
        private LogReferenceSelectionModel _comparedSelection2;
        /// <summary>
        /// Kinds of pair (changed, unmatched, identical) that the user has hidden.
        /// GetDisplayedEntries removes them before paging and navigation.
        /// </summary>
        private readonly HashSet<MessageComparedType> _hiddenTypes = new HashSet<MessageComparedType>();

        #endregion

        #region Public methods

        public void RegisterView(IMessageGapAnalysisControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base decides whether the view is accepted. If it is not, nothing is
                // subscribed and the presenter stays inert.
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.Compare_Clicked += View_Compare_Clicked;
                    // Refresh shares Compare's handler, so refreshing reloads both logs and
                    // compares them again with the current options.
                    _view.Refresh_Clicked += View_Compare_Clicked;
                    _view.Options_Clicked += View_Options_Clicked;
                    _view.CreateReport_Clicked += View_CreateReport_Clicked;
                    _view.Page_SelectionChanged += View_Page_SelectionChanged;
                    _view.LoadConfiguration_Clicked += View_LoadConfiguration_Clicked;
                    _view.SaveConfiguration_Clicked += View_SaveConfiguration_Clicked;
                    _view.MenuFile_DropDownOpening += View_MenuFile_DropDownOpening;
                    _view.RecentFile_Clicked += View_RecentFile_Clicked;
                    _view.Filter_Clicked += View_Filter_Clicked;
                    _view.MessageComparedTypeAction_Clicked += View_MessageComparedTypeAction_Clicked;
                    _view.MessageComparison_Actions_Needed += View_MessageComparison_Actions_Needed;
                    // The limit warning's link opens the options directly on the Settings section,
                    // where the difference limit is set.
                    _view.MessageComparisonWarning_LinkClicked += (sender, e) => ShowOptions(MessageComparisonOptionsSection.Settings);
                    _view.MessageComparison_LeftDrag_Drop += View_MessageComparison_LeftDrag_Drop;
                    _view.MessageComparison_RightDrag_Drop += View_MessageComparison_RightDrag_Drop;
                    _view.MessageComparison_ToolTip_Needed += View_MessageComparison_ToolTip_Needed;

                    // Both sides use the same hint. Each file selector's presenter is kept so that
                    // drops and side links can reach the selector of their side.
                    _fileSelectorControlPresenter1 = _view.ShowFileSelectorControl1(ResourceUtil.GetResource(_resourceManager, "lblAddComparedMessagesHint"));
                    _fileSelectorControlPresenter1.LogReferenceSelection_Changed += FileSelectorControlPresenter1_LogReferenceSelection_Changed;
                    _fileSelectorControlPresenter2 = _view.ShowFileSelectorControl2(ResourceUtil.GetResource(_resourceManager, "lblAddComparedMessagesHint"));
                    _fileSelectorControlPresenter2.LogReferenceSelection_Changed += FileSelectorControlPresenter2_LogReferenceSelection_Changed;

                    // Initial state: no results means no report. Compare stays disabled until both
                    // sides have a selection, and the empty counters and page are drawn.
                    _view.CreateReportEnabled = false;
                    UpdateCompareEnabled();
                    DisplayComparisons();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        #endregion

        #region Event handlers

        private void FileSelectorControlPresenter1_LogReferenceSelection_Changed(object sender, LogReferenceSelectionEventArgs e)
        {
            // The new selection goes to the view, which is where Compare reads it. Passing a null
            // tip clears any earlier error or empty-log links on this side.
            _view.LogReferenceSelection1 = e.LogReferenceSelection;
            UpdateCompareEnabled();
            ShowSideLinks(MessageComparisonSide.Left, null);
        }

        private void FileSelectorControlPresenter2_LogReferenceSelection_Changed(object sender, LogReferenceSelectionEventArgs e)
        {
            _view.LogReferenceSelection2 = e.LogReferenceSelection;
            UpdateCompareEnabled();
            ShowSideLinks(MessageComparisonSide.Right, null);
        }

        private void View_Compare_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Both sides must have a selection. Otherwise the click does nothing, which also
                // covers drops and menu actions made while a side is empty.
                LogReferenceSelectionModel selection1 = _view.LogReferenceSelection1;
                LogReferenceSelectionModel selection2 = _view.LogReferenceSelection2;
                if (selection1 != null && selection2 != null)
                {
                    _view.CompareEnabled = false;
                    _view.ShowLoadingIcon();
                    // The flags are cleared before loading starts, so an earlier load's finished
                    // state cannot trigger the comparison early.
                    _loaded1 = false;
                    _loaded2 = false;
                    // Each handler is removed before it is added. A selection reused across clicks
                    // then keeps one subscription, so one finished load calls CompareWhenLoaded
                    // once, not once per past click.
                    selection1.Loading_Progress -= LogReferenceSelection1_Loading_Progress;
                    selection1.Loading_Progress += LogReferenceSelection1_Loading_Progress;
                    selection2.Loading_Progress -= LogReferenceSelection2_Loading_Progress;
                    selection2.Loading_Progress += LogReferenceSelection2_Loading_Progress;
                    selection1.Loading_Error -= LogReferenceSelection_Loading_Error;
                    selection1.Loading_Error += LogReferenceSelection_Loading_Error;
                    selection2.Loading_Error -= LogReferenceSelection_Loading_Error;
                    selection2.Loading_Error += LogReferenceSelection_Loading_Error;
                    // Loading runs through the selections. The comparison happens later, in the
                    // progress handlers, once both have finished in either order.
                    selection1.StartLoading();
                    selection2.StartLoading();
                }
            }
            catch (Exception ex)
            {
                // Only a failure while starting the loads gets here. Compare stays disabled until
                // a selection change or a loading error calls UpdateCompareEnabled.
                _view.HideLoadingIcon();
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// A log dropped on the left of a pair: it becomes the left log, and the logs are compared again.
        /// </summary>
        private void View_MessageComparison_LeftDrag_Drop(object sender, LibraryDragDropEventArgs e)
        {
            DropLog(_fileSelectorControlPresenter1, e);
        }

        /// <summary>
        /// A log dropped on the right of a pair: it becomes the right log, and the logs are compared again.
        /// </summary>
        private void View_MessageComparison_RightDrag_Drop(object sender, LibraryDragDropEventArgs e)
        {
            DropLog(_fileSelectorControlPresenter2, e);
        }

        private void DropLog(FileSelectorControlPresenter fileSelectorControlPresenter, LibraryDragDropEventArgs e)
        {
            try
            {
                // Only drops that carry open entries count. The dropped entries become that side's
                // files, and both logs are compared again right away.
                if (e.ContainsOpenEntry)
                {
                    fileSelectorControlPresenter.SetFiles(e.OpenEntries);
                    View_Compare_Clicked(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Gives the element under the mouse in a message of a pair (its position and value) as its tip.
        /// </summary>
        private void View_MessageComparison_ToolTip_Needed(object sender, MessageComparisonToolTipNeededEventArgs e)
        {
            try
            {
                // The tip is taken from the message on the side under the mouse. An unmatched pair
                // has no message on one side, and that side gets no tip.
                var message = e.MessageComparisonSide == MessageComparisonSide.Left ? e.HL7MessageComparisonEntry.Message1 : e.HL7MessageComparisonEntry.Message2;
                if (message != null)
                {
                    // The start and end positions of the hovered text are turned into selection
                    // arguments, whose text describes the element and its value.
                    e.ToolTipText = HL7Util.CreateMessageSelectionArgs(message, 0, e.StartPosition, e.EndPosition, 0, null, null).Text;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void LogReferenceSelection1_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            // Only the final progress event counts. Intermediate progress is ignored.
            if (e.Finished)
            {
                _loaded1 = true;
                CompareWhenLoaded();
            }
        }

        private void LogReferenceSelection2_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            if (e.Finished)
            {
                _loaded2 = true;
                CompareWhenLoaded();
            }
        }

        /// <summary>
        /// Shared by both selections. The sender is compared with the view's left selection to find
        /// the side, and the exception message becomes that side's tip.
        /// </summary>
        private void LogReferenceSelection_Loading_Error(object sender, LoadingErrorEventArgs e)
        {
            _view.HideLoadingIcon();
            UpdateCompareEnabled();
            ShowSideLinks(sender == _view.LogReferenceSelection1 ? MessageComparisonSide.Left : MessageComparisonSide.Right, e.Exception.Message);
        }

        private void View_Options_Clicked(object sender, EventArgs e)
        {
            // None names no particular section.
            ShowOptions(MessageComparisonOptionsSection.None);
        }

        /// <summary>
        /// Shows the options on their filter section.
        /// </summary>
        private void View_Filter_Clicked(object sender, EventArgs e)
        {
            ShowOptions(MessageComparisonOptionsSection.Filter);
        }

        /// <summary>
        /// Selects the next or previous compared pair of a kind (changed, unmatched or identical), or hides or shows
        /// again the pairs of that kind.
        /// </summary>
        private void View_MessageComparedTypeAction_Clicked(object sender, MessageComparedTypeActionEventArgs e)
        {
            // For Next or Previous, the search runs over the displayed pairs only, so hidden kinds
            // are skipped.
            if (e.Action == MessageComparedTypeAction.Next || e.Action == MessageComparedTypeAction.Previous)
            {
                List<HL7MessageComparisonEntry> displayed = GetDisplayedEntries();
                // IndexOf gives -1 when nothing is selected or the selection is not displayed.
                // Next then starts at index 0, and Previous starts at the last pair.
                int current = displayed.IndexOf(_view.SelectedMessageComparisonEntry);
                // Indexes after the selection in ascending order, or before it in descending
                // order. For example, with 120 pairs and the selection at 55, Next scans 56 to 119
                // and Previous scans 54 down to 0.
                IEnumerable<int> following = e.Action == MessageComparedTypeAction.Next ? Enumerable.Range(current + 1, displayed.Count - current - 1) : Enumerable.Range(0, current < 0 ? displayed.Count : current).Reverse();
                // Takes the first scanned index whose pair has the requested kind. DefaultIfEmpty
                // gives -1 when none does, and then the selection does not move.
                int target = following.Where(index => GetComparedType(displayed[index]) == e.MessageComparedType).DefaultIfEmpty(-1).First();
                if (target >= 0)
                {
                    // Converts the flat index into a page and a row. For example, index 73 becomes
                    // page 2, row 23.
                    _view.CurrentPage = target / PAGE_SIZE + 1;
                    _view.SelectionIndex = target % PAGE_SIZE;
                }
            }
            else if ((e.Action == MessageComparedTypeAction.Hide && _hiddenTypes.Add(e.MessageComparedType)) || (e.Action == MessageComparedTypeAction.Show && _hiddenTypes.Remove(e.MessageComparedType)))
            {
                _view.HideChangedMessages = _hiddenTypes.Contains(MessageComparedType.Changed);
                _view.HideUnmatchedMessages = _hiddenTypes.Contains(MessageComparedType.Unmatched);
                _view.HideIdenticalMessages = _hiddenTypes.Contains(MessageComparedType.Identical);
                // Recounts and redraws from page 1, because the hidden kinds change how many pairs
                // are displayed and so the page count.
                DisplayComparisons();
            }
        }

        /// <summary>
        /// Offers, on a compared pair of messages, its transformation window (both messages as trees, with their differences).
        /// </summary>
        private void View_MessageComparison_Actions_Needed(object sender, MessageComparisonActionsNeededEventArgs e)
        {
            // The transformation entry carries the pair as its value, and its handler passes that
            // value to the view's transformation window.
            e.TextSelectionActionsNeededArgs.Actions.Add(new MenuEntry
            {
                DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisMessageComparisonActionTransformation"),
                Value = e.HL7MessageComparisonEntry,
                EventHandler = args => _view.ShowMessageGapAnalysisTransformation(args.MenuEntry.Value as HL7MessageComparisonEntry)
            });

            // The element under the cursor: Filter adds it to the filter, Replace filters makes it the only one, Message
            // Comparison Key pairs the messages by it; Fields filters every field that differs in the pair; Switch Filter
            // compares only the filtered elements, or all but them. Each compares again.
            HL7MessageComparisonFilterEntryModel element = GetElement(e);
            // Captured when the menu is built. The actions add to and change this filter model in
            // place, which is the one `_config` holds at that moment.
            HL7MessageComparisonFilterModel filter = _config.MessageComparisonFilter;
            AddPairAction(e, "lblMessageGapAnalysisMessageComparisonActionAddFilter", element != null, () => filter.Entries.Add(element));
            AddPairAction(e, "lblMessageGapAnalysisMessageComparisonActionReplaceFilters", element != null, () =>
            {
                filter.Entries.Clear();
                filter.Entries.Add(element);
            });
            // Enabled only with an element whose FieldValue is positive. The new key uses the
            // element's segment, FieldValue and ComponentValue.
            AddPairAction(e, "lblMessageGapAnalysisMessageComparisonActionAddMessageComparisonKey", element != null && element.FieldValue > 0, () =>
            {
                _config.MessageComparisonIdentification.Fields.Add(new HL7MessageComparisonIdentificationFieldModel(new HL7MessageComparisonIdentificationField(element.Segment, element.FieldValue) { Component = element.ComponentValue }));
                // Switching to pairing by field makes the next comparison use the identification
                // fields just added.
                _config.CompareMessageByType = CompareMessageByType.Field;
            });
            // Uses each difference's left position, or its right one when the left is missing, and
            // keeps positions that have a field. The query is lazy, so Any() and the click each
            // run it again over the same pair's differences.
            IEnumerable<HL7MessageDifferencePosition> fields = (e.HL7MessageComparisonEntry.Differences ?? new List<HL7MessageDifference>()).Select(difference => difference.MessagePosition1 ?? difference.MessagePosition2).Where(position => position != null && position.Field.HasValue);
            AddPairAction(e, "lblMessageGapAnalysisMessageComparisonActionFields", fields.Any(), () =>
            {
                // Grouping by segment and field adds each field once, even when several components
                // or repetitions of it differ.
                foreach (HL7MessageDifferencePosition position in fields.GroupBy(position => position.Segment + "-" + position.Field).Select(group => group.First()).ToList())
                {
                    // The filter entry's field number is the position's Field plus one. For
                    // example, a difference at Field 4 of PID becomes the filter entry PID-5.
                    filter.Entries.Add(new HL7MessageComparisonFilterEntryModel { Segment = position.Segment, Field = (position.Field.Value + 1).ToString() });
                }
            });
            // Always enabled. It flips the filter between comparing only the filtered elements and
            // comparing all but them.
            AddPairAction(e, "lblMessageGapAnalysisMessageComparisonActionSwitchFilter", true, () => filter.HL7MessageComparisonFilterTypeIncludeSelected = !filter.HL7MessageComparisonFilterTypeIncludeSelected);
        }

        /// <summary>
        /// Offers an action of the pair menu that changes the options, then compares the logs again.
        /// </summary>
        private void AddPairAction(MessageComparisonActionsNeededEventArgs e, string resourceName, bool enabled, Action changeOptions)
        {
            e.TextSelectionActionsNeededArgs.Actions.Add(new MenuEntry
            {
                DisplayName = ResourceUtil.GetResource(_resourceManager, resourceName),
                Enabled = enabled,
                EventHandler = args =>
                {
                    // The options change first, so the comparison started next reads them.
                    // Starting a comparison reloads both logs and does nothing when a side has no
                    // selection.
                    changeOptions();
                    View_Compare_Clicked(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// Gets the element (segment, field, component) at the start of the selection in a message of the pair.
        /// </summary>
        private static HL7MessageComparisonFilterEntryModel GetElement(MessageComparisonActionsNeededEventArgs e)
        {
            // Rebuilds the shown text of the chosen side from its parts. CRLF becomes LF, so the
            // text lines up with single-character line breaks.
            List<StringPart> parts = e.MessageComparisonSide == MessageComparisonSide.Left ? e.HL7MessageComparisonEntry.MessageParts1 : e.HL7MessageComparisonEntry.MessageParts2;
            string text = string.Concat((parts ?? new List<StringPart>()).Select(part => part.Text)).Replace("\r\n", "\n");
            // The start is clamped to the text length, so a selection past the end reads the last
            // line.
            int position = Math.Min(e.TextSelectionActionsNeededArgs.StartPosition, text.Length);
            // The line starts after the last CR or LF before the selection start, or at 0 on the
            // first line.
            int lineStart = position > 0 ? text.LastIndexOfAny(new[] { '\r', '\n' }, position - 1) + 1 : 0;
            // Splits the text between the line start and the selection on '|'. Each separator
            // passed counts as one field.
            string[] fields = text.Substring(lineStart, position - lineStart).Split('|');
            // A line of fewer than three characters has no segment name to report.
            if (text.Length < lineStart + 3)
            {
                return null;
            }
            string segment = text.Substring(lineStart, 3);
            // In MSH the first '|' is itself field 1, so past that separator one is added. For
            // example, "MSH|^~\&|A" before the cursor gives three parts: field 2 plus 1, which is
            // 3. "PID|1|ab" gives field 2.
            int field = fields.Length - 1 + (segment == "MSH" && fields.Length > 1 ? 1 : 0);
            // Only the last repetition after '~' counts, and the component is one more than the
            // number of '^' in it. For example, "PID|1|ab^" gives component 2.
            int component = fields.Last().Split('~').Last().Split('^').Length;
            return new HL7MessageComparisonFilterEntryModel
            {
                Segment = segment,
                Field = field > 0 ? field.ToString() : string.Empty,
                Component = field > 0 && component > 1 ? component.ToString() : string.Empty
            };
        }

        private void ShowOptions(MessageComparisonOptionsSection section)
        {
            try
            {
                // The dialog edits a copy, so `_config` keeps its values until the dialog reports
                // a change. A null presenter means no dialog was shown.
                MessageGapAnalysisOptionPresenter presenter = _view.ShowMessageGapAnalysisOption(new MessageGapAnalysisConfigModel(_config), section);
                if (presenter != null)
                {
                    presenter.Option_Changed += (s, args) =>
                    {
                        // The dialog's model replaces `_config` as a whole. Existing results are
                        // flagged as out of date, and with auto-apply they are compared again at
                        // once.
                        _config = args.Config;
                        _view.RefreshNeeded = _comparisonEntries.Count > 0;
                        if (_config.AutoApplyChanges && _comparisonEntries.Count > 0)
                        {
                            View_Compare_Clicked(this, EventArgs.Empty);
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Writes the report (PDF or spreadsheet, the type given by the view) of the logs last compared, with the
        /// comment the user enters, to the file chosen.
        /// </summary>
        private void View_CreateReport_Clicked(object sender, ObjectEventArgs e)
        {
            // Declared outside the try, so the IOException handler can name the file in its
            // message.
            string reportFilename = null;
            try
            {
                // The view passes the report type as the event object. Any other value, or no
                // arguments, gives a PDF.
                DocumentPackageType reportType = e != null && e.Object is DocumentPackageType ? (DocumentPackageType)e.Object : DocumentPackageType.PDF;
                SimpleTextEntryDialogResult comment = _view.ShowSimpleTextEntry(new SimpleTextEntryArgs
                {
                    Title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisReportComment"),
                    Label = ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisReportComment"),
                    Button1DialogResult = DialogResult.OK,
                    Button2DialogResult = DialogResult.Ignore,
                    Button2Text = ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisReportCommentSkip"),
                    Button3DialogResult = DialogResult.Cancel,
                    Resizable = true
                });
                // Cancel, or no dialog result, stops here. Ignore is the skip button: it goes on
                // but leaves the comment null.
                if (comment == null || comment.DialogResult == DialogResult.Cancel)
                {
                    return;
                }

                string defaultFilename = ResourceUtil.GetResource(_resourceManager, reportType == DocumentPackageType.PDF ? "lblMessageGapAnalysisCreateReportDefaultFilename_PDF" : "lblMessageGapAnalysisCreateReportDefaultFilename_Spreadsheet");
                SaveDialogResult result = _view.ShowLocalSaveDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisCreateReport"), reportType, defaultFilename);
                // Cancelling the save dialog, or getting no file name, writes nothing.
                if (result == null || string.IsNullOrEmpty(result.LocalFullName))
                {
                    return;
                }

                reportFilename = result.LocalFullName;
                _view.ShowLoadingIcon();
                // The loading icon is hidden on success here, and on failure in each catch.
                CreateReport(reportType, reportFilename, comment.DialogResult == DialogResult.OK ? comment.UserText : null);
                _view.HideLoadingIcon();
            }
            catch (IOException)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Functionnal,
                    ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisCreateReportFileInUse"),
                    string.Format(ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisCreateReportFileInUse"), reportFilename)));
            }
            catch (Exception ex)
            {
                _view.HideLoadingIcon();
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_Page_SelectionChanged(object sender, EventArgs e)
        {
            DisplayPage();
        }

        /// <summary>
        /// Reads the options from a message comparison configuration file (the file the consoles read with -cfg).
        /// </summary>
        private void View_LoadConfiguration_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only XML files are offered. A chosen file is read through its open entry, not
                // through the returned file name.
                OpenDialogResult result = _view.ShowLocalOpenDialog(new OpenSaveLibraryItemModel
                {
                    Title = ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisControlPresenter_LoadMessageComparisonConfiguration"),
                    Filter = DocumentPackageType.Xml
                });
                if (result != null && !string.IsNullOrEmpty(result.LocalFullName))
                {
                    LoadConfiguration(result.OpenEntry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Writes the options to a message comparison configuration file.
        /// </summary>
        private void View_SaveConfiguration_Clicked(object sender, EventArgs e)
        {
            try
            {
                SaveDialogResult result = _view.ShowLocalSaveDialog(
                    ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisControlPresenter_SaveMessageComparisonConfiguration"),
                    DocumentPackageType.Xml,
                    ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisControlPresenter_SaveMessageComparisonConfiguration"));
                if (result != null && !string.IsNullOrEmpty(result.LocalFullName))
                {
                    // The file written is the same configuration a comparison would use, so a
                    // maximum count of 0 is saved when the limit is off.
                    MessageComparisonConfigurationUtil.SaveMessageComparisonConfiguration(result.LocalFullName, CreateComparisonConfiguration());
                    // Saved files join the recent XML files of the current library, which the File
                    // menu lists.
                    RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Xml, result.SaveEntry, Adapter.Instance.CurrentLibraryPath);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// The File menu opens: it lists the configurations loaded or saved lately.
        /// </summary>
        private void View_MenuFile_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // The list is read each time the menu opens, so files added or removed since the
                // last opening show up.
                _view.RecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.Xml, Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// A configuration of the File menu clicked: its options are read; one no longer found is removed from the list.
        /// </summary>
        private void View_RecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The menu entry's object is the file name. A file no longer found gives a warning
                // and is removed from the recent list.
                string file = e.Object as string;
                OpenSaveEntry openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file);
                if (openEntry != null)
                {
                    LoadConfiguration(openEntry);
                }
                else
                {
                    _view.ShowWarning(new WarningMessage(
                        ResourceUtil.GetResource(_resourceManager, "ttlFileSelectorControl_RecentFileNotFound"),
                        ResourceUtil.GetResource(_resourceManager, "lblFileSelectorControl_RecentFileNotFound")));
                    RecentlyOpenedFiles.RemoveRecentFile(DocumentPackageType.Xml, file, Adapter.Instance.CurrentLibraryPath);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads the options from a message comparison configuration file, which joins the configurations used lately.
        /// </summary>
        private void LoadConfiguration(OpenSaveEntry openEntry)
        {
            // The callback shows a warning when the file's configuration version is not
            // recognised. The file is still read, and a null result changes nothing.
            MessageComparisonConfiguration configuration = MessageComparisonConfigurationUtil.LoadMessageComparisonConfiguration(openEntry.UsableFullName, args => _view.ShowWarning(new WarningMessage(
                ResourceUtil.GetResource(_resourceManager, "ttlMessageGapAnalysisControl_MessageComparisonConfigurationUnknownVersion"),
                ResourceUtil.GetResource(_resourceManager, "lblMessageGapAnalysisControl_MessageComparisonConfigurationUnknownVersion"))));
            if (configuration != null)
            {
                // Starts from a copy of the current options, so the reference specification,
                // read-only and auto-apply settings are kept. Only the comparison settings come
                // from the file.
                _config = new MessageGapAnalysisConfigModel(_config)
                {
                    IgnoreEmptyFields = configuration.IgnoreEmptyFields,
                    IgnoreWhiteSpace = configuration.IgnoreWhiteSpace,
                    CaseSensitiveComparison = configuration.CaseSensitiveComparison,
                    CompareSegmentPosition = configuration.CompareSegmentPosition,
                    CompareMessageByType = configuration.CompareMessageBy,
                    MaximumDifferencesEnabled = configuration.MaximumDifferencesCount > 0,
                    MaximumDifferencesCount = configuration.MaximumDifferencesCount,
                    MessageComparisonIdentification = new HL7MessageComparisonIdentificationModel(configuration.MessageComparisonIdentification),
                    MessageComparisonFilter = new HL7MessageComparisonFilterModel(configuration.MessageComparisonFilter)
                };
                // The options are not applied to the shown results. They are only flagged as
                // needing a refresh when results exist.
                _view.RefreshNeeded = _comparisonEntries.Count > 0;
                RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Xml, openEntry, Adapter.Instance.CurrentLibraryPath);
            }
        }

        private void UpdateCompareEnabled()
        {
            // Compare is possible only with a selection on both sides. Loading state is not part
            // of this check.
            _view.CompareEnabled = _view.LogReferenceSelection1 != null && _view.LogReferenceSelection2 != null;
        }

        private void CompareWhenLoaded()
        {
            // Each finished load calls this, and only the second one, in either order, compares.
            if (_loaded1 && _loaded2)
            {
                try
                {
                    // A side with no message list is compared as an empty one, so every pair is
                    // unmatched on that side.
                    Compare(_view.LogReferenceSelection1.Messages ?? new List<Message.Message>(), _view.LogReferenceSelection2.Messages ?? new List<Message.Message>());
                    // The selections are recorded only after Compare returns without throwing, so
                    // the report always names the logs of the shown results.
                    _comparedSelection1 = _view.LogReferenceSelection1;
                    _comparedSelection2 = _view.LogReferenceSelection2;
                    // A side with no messages gets the "no messages" tip and its links. A side
                    // with messages has its links cleared.
                    ShowSideLinks(MessageComparisonSide.Left, _view.LogReferenceSelection1.Messages.IsNotEmpty() ? null : ResourceUtil.GetResource(_resourceManager, "msgNoMessagesFound"));
                    ShowSideLinks(MessageComparisonSide.Right, _view.LogReferenceSelection2.Messages.IsNotEmpty() ? null : ResourceUtil.GetResource(_resourceManager, "msgNoMessagesFound"));
                }
                catch (Exception ex)
                {
                    ManageException(ErrorType.ErrorTechnical, ex);
                }
                finally
                {
                    // Runs even when the comparison fails, so the icon is hidden and Compare is
                    // enabled again whenever both sides have a selection.
                    _view.HideLoadingIcon();
                    UpdateCompareEnabled();
                }
            }
        }

        /// <summary>
        /// A side whose log gave no message, or could not be read: its tip says why, and its links offer the logs opened
        /// lately and the database selection (as the side's right click does). Without a tip, the side's links are removed.
        /// </summary>
        private void ShowSideLinks(MessageComparisonSide side, string tip)
        {
            var links = new List<LinkMenuEntry>();
            if (tip != null)
            {
                _view.ShowTip(tip, side);
                FileSelectorControlPresenter fileSelectorControlPresenter = side == MessageComparisonSide.Left ? _fileSelectorControlPresenter1 : _fileSelectorControlPresenter2;
                // The links mirror the side selector's actions. Actions whose value is a path show
                // only the file name, and the whole text is the clickable area.
                foreach (MenuEntry action in fileSelectorControlPresenter.GetActions())
                {
                    string displayName = action.Value is string ? Path.GetFileName((string)action.Value) : action.DisplayName;
                    links.Add(new LinkMenuEntry { DisplayName = displayName, Value = action.Value, EventHandler = action.EventHandler, LinkAreaLength = displayName.Length });
                }
            }
            // Called with an empty list when there is no tip, which removes the side's links.
            _view.ShowLinks(links, side);
        }

        private void Compare(List<Message.Message> messages1, List<Message.Message> messages2)
        {
            // The configuration is built once, before comparing, and kept as
            // `_comparisonConfiguration` for the report.
            MessageComparisonConfiguration configuration = CreateComparisonConfiguration();
            var entries = new List<HL7MessageComparisonEntry>();
            var results = new List<MessageComparisonResult>();
            _limitReachedArguments = null;
            // Called by the comparator for each pair it produces. The pair is kept twice: as a
            // result for the report and as an entry for the view, with null for a missing side.
            Action<MessageComparisonResult> progressAction = result =>
            {
                results.Add(result);
                entries.Add(new HL7MessageComparisonEntry(
                    result.Message1 != null ? result.Message1.GetMessageObject() : null,
                    result.Message2 != null ? result.Message2.GetMessageObject() : null,
                    result.Differences ?? new List<HL7MessageDifference>(), null, null));
            };

            List<IMessage> list1 = messages1.Cast<IMessage>().ToList();
            List<IMessage> list2 = messages2.Cast<IMessage>().ToList();
            // Position pairs messages in list order. Every other setting, such as Field or Fields,
            // takes the identifying-fields path.
            if (_config.IsCompareByPosition)
            {
                // The limit callback stores its arguments. A non-null value afterwards means the
                // difference limit was reached.
                HL7MessageComparator.CompareMessagesListsByPosition(list1, list2, configuration, progressAction, args => _limitReachedArguments = args);
            }
            else
            {
                HL7MessageComparator.CompareMessagesListsByFields(list1, list2, configuration, progressAction, args => _limitReachedArguments = args);
            }

            // Results are swapped in only after the comparator returns, so a failed comparison
            // leaves the earlier results shown.
            _comparisonEntries = entries;
            _comparisonResults = results;
            _comparisonConfiguration = configuration;
            _view.LeftMessageQuantity = messages1.Count;
            _view.RightMessageQuantity = messages2.Count;
            // Fresh results no longer need a refresh until the options change again.
            _view.RefreshNeeded = false;
            if (_limitReachedArguments != null)
            {
                string warning = string.Format(ResourceUtil.GetResource(_resourceManager, "msgMessageGapAnalysisLimitReachedWarning"), configuration.MaximumDifferencesCount);
                // The link covers the whole warning text, and clicking it opens the Settings
                // section.
                _view.ShowMessageComparisonWarning(warning, new LinkArea(0, warning.Length));
            }
            else
            {
                _view.HideMessageComparisonWarning();
            }
            DisplayComparisons();
        }

        /// <summary>
        /// Gets the configuration of the comparison from the options.
        /// </summary>
        private MessageComparisonConfiguration CreateComparisonConfiguration()
        {
            return new MessageComparisonConfiguration
            {
                IgnoreEmptyFields = _config.IgnoreEmptyFields,
                IgnoreWhiteSpace = _config.IgnoreWhiteSpace,
                CaseSensitiveComparison = _config.CaseSensitiveComparison,
                CompareSegmentPosition = _config.CompareSegmentPosition,
                CompareMessageBy = _config.CompareMessageByType,
                MaximumDifferencesCount = _config.MaximumDifferencesEnabled ? _config.MaximumDifferencesCount : 0,
                MessageComparisonIdentification = _config.MessageComparisonIdentification.GetObjectFromModel(),
                MessageComparisonFilter = _config.MessageComparisonFilter.GetObjectFromModel()
            };
        }

        /// <summary>
        /// Writes the report of the last comparison with the report code of the message comparison consoles.
        /// </summary>
        private void CreateReport(DocumentPackageType reportType, string reportFilename, string comment)
        {
            // Built from the last comparison's configuration and selections. Option changes made
            // since then, and not compared, do not appear.
            var reportArgs = new MessageComparisonReportArgs
            {
                ReportFilename = reportFilename,
                Comment = comment,
                Configuration = _comparisonConfiguration,
                LimitReachedArguments = _limitReachedArguments,
                ReferenceDataAccessConnection = _comparedSelection1.DataAccessConnection,
                ComparedDataAccessConnection = _comparedSelection2.DataAccessConnection,
                SpecificationDefinition = GetReferenceSpecificationDefinition()
            };
            reportArgs.ReferenceFilenames.AddRange(GetFilenames(_comparedSelection1));
            reportArgs.ComparedFilenames.AddRange(GetFilenames(_comparedSelection2));

            // Captured into a local so the report callbacks use the pairing of the last
            // comparison.
            CompareMessageByType compareMessageBy = _comparisonConfiguration.CompareMessageBy;
            if (reportType == DocumentPackageType.PDF)
            {
                // Anything other than PDF is written as a spreadsheet. The using block disposes
                // the report once it has been finalised, or when writing fails.
                using (MessageComparisonReportPDF report = MessageComparisonReportPDF.InitializeReport(reportArgs))
                {
                    AddResultsToReport(reportArgs, entry => report.CreateResultsTable(entry, compareMessageBy));
                    report.FinalizeReport(reportArgs);
                }
            }
            else
            {
                using (MessageComparisonReportExcel report = MessageComparisonReportExcel.InitializeReport(reportArgs))
                {
                    AddResultsToReport(reportArgs, entry => report.CreateResultsTable(reportArgs, compareMessageBy, entry));
                    report.FinalizeReport(reportArgs);
                }
            }
        }

        /// <summary>
        /// Adds each compared pair to the statistics, its identifier to the unmatched ones and its differences to the report.
        /// </summary>
        private void AddResultsToReport(MessageComparisonReportArgs reportArgs, Action<MessageComparisonReportEntry> addDifferentMessagesToReportAction)
        {
            // Read from the current options, not from `_comparisonConfiguration`.
            bool byIdentifier = !_config.IsCompareByPosition;
            foreach (MessageComparisonResult result in _comparisonResults)
            {
                // Every result counts toward the statistics, including identical ones.
                reportArgs.Statistics.UpdateStatistics(result);
                // When pairing by identifier, a result with only a right message goes to the
                // right-unmatched identifiers, and one with only a left message goes to the
                // left-unmatched ones. Pairing by position records no unmatched identifiers.
                if (byIdentifier && result.Message1 == null)
                {
                    MessageComparisonReportUtil.AddUnmatchedMessagesEntry(result, reportArgs.RightUnmatchedMessageIdentifiers);
                }
                else if (byIdentifier && result.Message2 == null)
                {
                    MessageComparisonReportUtil.AddUnmatchedMessagesEntry(result, reportArgs.LeftUnmatchedMessageIdentifiers);
                }

                // Only results with differences get a table. By identifier, the table is keyed by
                // the message identifier; by position, by the result's progression index.
                if (result.Differences.IsNotEmpty())
                {
                    addDifferentMessagesToReportAction(byIdentifier ?
                        new MessageComparisonReportEntry(result.MessageIdentifier, result.Differences) :
                        new MessageComparisonReportEntry(result.ProgessionIndex, result.Differences));
                }
            }
        }

        private static IEnumerable<string> GetFilenames(LogReferenceSelectionModel selection)
        {
            // Names each file the selection loaded messages from. A selection without files gives
            // no names.
            return selection.FileMessages != null ? selection.FileMessages.Keys.Select(file => file.DisplayFullName) : Enumerable.Empty<string>();
        }

        /// <summary>
        /// Gets the reference profile chosen in the options, read from its library.
        /// </summary>
        private Specification.SpecificationDefinition GetReferenceSpecificationDefinition()
        {
            // No reference is used when the option is off or no specification is chosen, and the
            // report gets null.
            if (!_config.UseReferenceSpecification || string.IsNullOrEmpty(_config.ReferenceSpecificationId))
            {
                return null;
            }
            Almevan.ServerAdapter.HL7.Adapter adapter = Almevan.ServerAdapter.HL7.Adapter.GetInstanceCopy();
            adapter.SetUseServer(_config.UseServer);
            // The local library path is set only when the adapter does not use the server after
            // SetUseServer.
            if (!adapter.UseServer)
            {
                adapter.SetLocalLibraryPath(_config.ReferenceLibraryPath);
            }
            return adapter.GetSpecificationDefinition(_config.ReferenceSpecificationId);
        }

        private static MessageComparedType GetComparedType(HL7MessageComparisonEntry entry)
        {
            // A pair missing either message is unmatched, whatever its differences. A complete
            // pair with no differences, or a null list, is identical.
            if (entry.Message1 == null || entry.Message2 == null)
            {
                return MessageComparedType.Unmatched;
            }
            return entry.Differences == null || entry.Differences.Count == 0 ? MessageComparedType.Identical : MessageComparedType.Changed;
        }

        private void DisplayComparisons()
        {
            // The counts follow GetComparedType's rules and cover all pairs, hidden ones included.
            // For example, 120 pairs with 10 unmatched and 70 identical give 40 changed.
            int unmatched = _comparisonEntries.Count(entry => entry.Message1 == null || entry.Message2 == null);
            int identical = _comparisonEntries.Count(entry => entry.Message1 != null && entry.Message2 != null && (entry.Differences == null || entry.Differences.Count == 0));
            _view.UnmatchedMessagesCount = unmatched;
            _view.IdenticalMessagesCount = identical;
            _view.ChangedMessagesCount = _comparisonEntries.Count - unmatched - identical;
            _view.DisplayedMessagesCount = GetDisplayedEntries().Count;
            _view.CreateReportEnabled = _comparisonEntries.Count > 0;

            // Ceiling division: 120 displayed pairs give (120 + 49) / 50 = 3 pages. No pairs still
            // give one empty page, and paging is shown only with more than one page.
            _view.TotalPage = Math.Max(1, (GetDisplayedEntries().Count + PAGE_SIZE - 1) / PAGE_SIZE);
            _view.PageVisible = _view.TotalPage > 1;
            // Any change to the results or to the hidden kinds goes back to the first page.
            _view.CurrentPage = 1;
            DisplayPage();
        }

        private List<HL7MessageComparisonEntry> GetDisplayedEntries()
        {
            // Rebuilt from the current hidden kinds at each call, so paging and navigation always
            // see the same filtered order.
            return _comparisonEntries.Where(entry => !_hiddenTypes.Contains(GetComparedType(entry))).ToList();
        }

        private void DisplayPage()
        {
            // A page below 1 is read as page 1. Page 3 of 120 displayed pairs skips 100 and shows
            // pairs 100 to 119.
            int page = Math.Max(1, _view.CurrentPage);
            _view.AddMessageComparisons(GetDisplayedEntries().Skip((page - 1) * PAGE_SIZE).Take(PAGE_SIZE).ToList());
        }

        #endregion
    }
}
