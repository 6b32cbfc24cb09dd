/*
 * Drives a window that compares a reference HL7 specification with a second specification or with
 * one reverse engineered from message logs, then shows, saves, exports and reports the
 * differences. Setup moves through ManageSteps. The selector's Next handler applies a filter set,
 * either from a selector dialog or from the context default, through ProcessGapAnalysisComparison.
 * Log-based comparisons then load messages and run ReverseEngineering in two chained analysis
 * steps, and LoadingFinished opens the Finished step with the result control. All working data
 * lives in _view.GapAnalysisData, which is replaced on each selection or load, while _currentStep
 * decides whether closing must first offer to save. Methods that test _view.InvokeMethodRequired
 * re-enter themselves through _view.InvokeMethod, and library locks, saves and closing are
 * reported to the host through the four public events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Almevan.Report.GapAnalysis;
using Almevan.Server.Interface;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Xml;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using MessagePointer = Almevan.Shared.HL7.Message.MessagePointer;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using Message = Almevan.Shared.HL7.Message.Message;
using ReverseEngineering = Almevan.Shared.HL7.ReverseEngineering;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Presenter for the gap analysis view; it owns the child presenters it opens and detaches
    /// every handler it attached before replacing or dropping them.
    /// </summary>
    public class GapAnalysisPresenter : PresenterBase
    {
        #region Events

        /// <summary>
        /// Raised after TryLockDocument succeeds and after each document unlocked on close (then
        /// with false), so the host can refresh that document's lock display.
        /// </summary>
        public event EventHandler<UpdateLibraryDocumentStatusEventArgs> UpdateLibraryDocumentStatus_Required;
        /// <summary>
        /// Raised after a specification was written to the library, with a fresh copy of its
        /// library document rather than the instance the model keeps.
        /// </summary>
        public event EventHandler<UpdateSpecificationEventArgs> UpdateSpecification_Required;
        /// <summary>
        /// Raised after the gap analysis file is imported into the library, carrying the stored
        /// document and the returned package object cast to DocumentPackage.
        /// </summary>
        public event EventHandler<UpdateDocumentPackageEventArgs> UpdateDocumentPackage_Required;
        /// <summary>
        /// Raised as the last action of CloseGapAnalysis, after locks are released and the view is
        /// closed.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        #endregion

        #region Members

        /// <summary>
        /// Set by RegisterView and used by nearly every method without a null check, so
        /// RegisterView must run before any handler or public method.
        /// </summary>
        private IGapAnalysisView _view;
        private ResourceManager _resourceManager;
        private GapAnalysisType _comparisonType;
        /// <summary>
        /// Only the Finished value makes ConfirmClose look for unsaved work; it is written by the
        /// file constructor and by every ManageSteps call.
        /// </summary>
        private GapAnalysisStep _currentStep;
        /// <summary>
        /// Count of distinct message structure names seen by the last reverse engineering run; for
        /// example structures A, A, B give 2.
        /// </summary>
        private int _reverseEngineeringMessageNumber;
        /// <summary>
        /// The distinct message count plus the number of extracted segments (or segment pointers in
        /// low-memory mode); 2 structures and 40 segments give 42.
        /// </summary>
        private int _totalReverseEngineeringElementNumber;

        private OpenSaveEntry _gapAnalysisFile;
        /// <summary>
        /// Engine of the current reverse engineering run; a new instance is built for each run, and
        /// the old one's four handlers are removed first so its late events cannot reach this
        /// presenter.
        /// </summary>
        private ReverseEngineering _reverseEngineering;

        /// <summary>
        /// Selector shown in the ComparisonSelection step; its Next and Cancel handlers are removed
        /// wherever the field is cleared.
        /// </summary>
        private LogReferenceSelectorControlPresenter _logReferenceSelectorControlPresenter;
        /// <summary>
        /// Result display of the Finished step; reused across repeated Finished steps, and also
        /// read when saving or exporting to capture the visible report columns.
        /// </summary>
        private GapAnalysisResultControlPresenter _gapAnalysisResultControlPresenter;
        private ReverseEngineeringProgressControlPresenter _reverseEngineeringProgressControlPresenter;
        private InformationBoxPresenter _informationBoxPresenter;
        /// <summary>
        /// Ready-made model passed to the second constructor; only the ProfileComparison step reads
        /// it.
        /// </summary>
        private GapAnalysisModel _gapAnalysisModel;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the default folder to open or save a message log.
        /// </summary>
        /// <value>The default folder to open or save a message log.</value>
        public LibraryFolder DefaultFolder { get; set; }

        /// <summary>
        /// Current save target; a null value means the next Save falls back to Save As.
        /// </summary>
        private OpenSaveEntry CurrentGapAnalysisFile
        {
            get
            {
                return _gapAnalysisFile;
            }
            // Every assignment marks the analysis as unchanged and rewrites the window header,
            // with an empty name when the entry is null; both helpers do nothing until a view is
            // registered.
            set
            {
                _gapAnalysisFile = value;
                if (_gapAnalysisFile != null)
                {
                    SetGapAnalysisChangeStatus(false);
                    SetGapAnalysisFileNameHeader(_gapAnalysisFile.DisplayName);
                }
                else
                {
                    SetGapAnalysisChangeStatus(false);
                    SetGapAnalysisFileNameHeader(string.Empty);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="GapAnalysisPresenter" /> class.
        /// </summary>
        public GapAnalysisPresenter(OpenSaveEntry gapAnalysisFile)
        {
            // Runs before any view exists, so its header and change-status updates are skipped by
            // the IsViewRegistered checks in the helpers.
            CurrentGapAnalysisFile = gapAnalysisFile;
            // A file with a local path starts in Finished, which tells RegisterView to load it;
            // anything else starts at comparison selection.
            _currentStep = gapAnalysisFile != null &&
                           !string.IsNullOrEmpty(gapAnalysisFile.LocalFullName)
                               ? GapAnalysisStep.Finished
                               : GapAnalysisStep.ComparisonSelection;
            // SpecVsSpec makes the ComparisonSelection step open the selector in
            // specification-versus-specification-or-file mode.
            _comparisonType = GapAnalysisType.SpecVsSpec;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="GapAnalysisPresenter" /> class.
        /// </summary>
        public GapAnalysisPresenter(GapAnalysisModel gapAnalysisData)
        {
            // _currentStep keeps its default value here; RegisterView still picks
            // ProfileComparison because no file is set and _gapAnalysisModel is not null.
            _comparisonType = GapAnalysisType.SpecVsSpec;
            _gapAnalysisModel = gapAnalysisData;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Registers the display.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="resourceManager">The resource manager of the view</param>
        public void RegisterView(IGapAnalysisView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration runs first; a null view leaves the presenter without any
                // subscriptions or initial step.
                base.RegisterView(view, resourceManager);
                if (view != null)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Each handler attached here is removed one for one in UnregisterView, keeping
                    // both lists in step.
                    _view.MenuFile_DropDownOpening += View_MenuFile_DropDownOpening;
                    _view.NewGapAnalysis_Clicked += View_NewGapAnalysis_Clicked;
                    _view.OpenGapAnalysis_Clicked += View_OpenGapAnalysis_Clicked;
                    _view.SaveGapAnalysis_Clicked += View_SaveGapAnalysis_Clicked;
                    _view.SaveAsGapAnalysis_Clicked += View_SaveAsGapAnalysis_Clicked;
                    _view.SaveAll_Clicked += View_SaveAll_Clicked;
                    _view.SaveReport_Clicked += View_SaveReport_Clicked;
                    _view.SaveSpecification_Clicked += View_SaveSpecification_Clicked;
                    _view.RecentFile_Clicked += View_RecentFile_Clicked;
                    _view.Quit_Clicked += View_Quit_Clicked;

                    _view.CancelLoading_Clicked += View_CancelLoading_Clicked;

                    _view.SyncColumnsWithAttributes_Changed += View_SyncColumnsWithAttributes_Changed;
                    _view.ConfigureFilterElement_Clicked += View_ConfigureFilterElement_Clicked;
                    _view.ConfigureGapSettings_Clicked += View_ConfigureGapSettings_Clicked;
                    _view.SendingApplication_Clicked += View_SendingApplication_Clicked;
                    _view.IgnoreCase_Clicked += View_IgnoreCase_Clicked;
                    _view.UseFuzzyMatching_Clicked += View_UseFuzzyMatching_Clicked;
                    _view.UseStrictUsageComparison_Clicked += View_UseStrictUsageComparison_Clicked;
                    _view.FiltersImport_Clicked += View_FiltersImport_Clicked;
                    _view.FiltersExport_Clicked += View_FiltersExport_Clicked;
                    _view.RecentGapAnalysisFiltersFile_Clicked += View_RecentGapAnalysisFiltersFile_Clicked;

                    // Initial step choice: a file given to the constructor is loaded and, if that
                    // fails, the user lands on comparison selection; a supplied model goes
                    // straight to ProfileComparison; otherwise comparison selection is shown.
                    if (_currentStep == GapAnalysisStep.Finished && CurrentGapAnalysisFile != null && !string.IsNullOrEmpty(CurrentGapAnalysisFile.LocalFullName))
                    {
                        if (!LoadGapAnalysis(CurrentGapAnalysisFile))
                        {
                            ManageSteps(GapAnalysisStep.ComparisonSelection);
                        }
                    }
                    else if (_gapAnalysisModel != null)
                    {
                        ManageSteps(GapAnalysisStep.ProfileComparison);
                    }
                    else
                    {
                        ManageSteps(GapAnalysisStep.ComparisonSelection);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure while wiring the view or running the first step is reported as an
                // unknown error instead of escaping to the caller.
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        ///     Unregisters the view and all attach events.
        /// </summary>
        public void UnregisterView()
        {
            // Tears down every subscription this presenter made on the view, the engine and the
            // child presenters; the empty catch swallows any exception so teardown never throws.
            try
            {
                if (_view != null)
                {
                    _view.MenuFile_DropDownOpening -= View_MenuFile_DropDownOpening;
                    _view.NewGapAnalysis_Clicked -= View_NewGapAnalysis_Clicked;
                    _view.OpenGapAnalysis_Clicked -= View_OpenGapAnalysis_Clicked;
                    _view.SaveGapAnalysis_Clicked -= View_SaveGapAnalysis_Clicked;
                    _view.SaveAsGapAnalysis_Clicked -= View_SaveAsGapAnalysis_Clicked;
                    _view.SaveAll_Clicked -= View_SaveAll_Clicked;
                    _view.SaveReport_Clicked -= View_SaveReport_Clicked;
                    _view.SaveSpecification_Clicked -= View_SaveSpecification_Clicked;
                    _view.RecentFile_Clicked -= View_RecentFile_Clicked;
                    _view.Quit_Clicked -= View_Quit_Clicked;

                    _view.CancelLoading_Clicked -= View_CancelLoading_Clicked;

                    _view.SyncColumnsWithAttributes_Changed -= View_SyncColumnsWithAttributes_Changed;
                    _view.ConfigureFilterElement_Clicked -= View_ConfigureFilterElement_Clicked;
                    _view.ConfigureGapSettings_Clicked -= View_ConfigureGapSettings_Clicked;
                    _view.SendingApplication_Clicked -= View_SendingApplication_Clicked;
                    _view.IgnoreCase_Clicked -= View_IgnoreCase_Clicked;
                    _view.UseFuzzyMatching_Clicked -= View_UseFuzzyMatching_Clicked;
                    _view.UseStrictUsageComparison_Clicked -= View_UseStrictUsageComparison_Clicked;
                    _view.FiltersImport_Clicked -= View_FiltersImport_Clicked;
                    _view.FiltersExport_Clicked -= View_FiltersExport_Clicked;
                    _view.RecentGapAnalysisFiltersFile_Clicked -= View_RecentGapAnalysisFiltersFile_Clicked;
                }

                // The engine is detached and dropped so progress or completion events still raised
                // by a running analysis no longer call into this presenter.
                if (_reverseEngineering != null)
                {
                    _reverseEngineering.ReverseEngineering_Error -= ReverseEngineering_ReverseEngineering_Error;
                    _reverseEngineering.ReverseEngineering_Step -= ReverseEngineering_ReverseEngineering_Step;
                    _reverseEngineering.SegmentAnalysisStep_Finished -=
                        ReverseEngineering_SegmentAnalysisStep_Finished;
                    _reverseEngineering.DataTypeAnalysisStep_Finished -=
                        ReverseEngineering_DataTypeAnalysisStep_Finished;
                    _reverseEngineering = null;
                }

                if (_logReferenceSelectorControlPresenter != null)
                {
                    _logReferenceSelectorControlPresenter.Next_Clicked -= LogReferenceSelectorControlPresenter_Next_Clicked;
                    _logReferenceSelectorControlPresenter.Cancel_Clicked -= LogReferenceSelectorControlPresenter_Cancel_Clicked;
                    _logReferenceSelectorControlPresenter = null;
                }

                if (_gapAnalysisResultControlPresenter != null)
                {
                    _gapAnalysisResultControlPresenter.Close_Clicked -=
                        GapAnalysisResultControlPresenter_Close_Clicked;
                    _gapAnalysisResultControlPresenter.FilterSelectionChanged -=
                        GapAnalysisResultControlPresenter_FilterSelectionChanged;
                    _gapAnalysisResultControlPresenter.Elements_SelectionChanged -=
                        GapAnalysisResultControlPresenter_Elements_SelectionChanged;
                    _gapAnalysisResultControlPresenter.Attributes_SelectionChanged -=
                        GapAnalysisResultControlPresenter_Attributes_SelectionChanged;
                    _gapAnalysisResultControlPresenter.LockDocument_Required -=
                        GapAnalysisResultControlPresenter_LockDocument_Required;
                    _gapAnalysisResultControlPresenter.DifferenceFilters_SelectionChanged -=
                        GapAnalysisResultControlPresenter_DifferenceFilters_SelectionChanged;
                    _gapAnalysisResultControlPresenter.FilterElement_CheckedChanged -=
                        GapAnalysisResultControlPresenter_FilterElement_CheckedChanged;
                    _gapAnalysisResultControlPresenter = null;
                }

                // The progress presenter reference is only cleared; the dialog itself is closed by
                // CloseReverseEngineeringProgress.
                _reverseEngineeringProgressControlPresenter = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cancels the loading.
        /// </summary>
        public void CancelLoading()
        {
            // Stops both possible background sources: message loading in the model and the reverse
            // engineering engine; RequestStop only asks the engine to stop.
            try
            {
                if (_view.GapAnalysisData != null)
                {
                    _view.GapAnalysisData.StopLoading();
                }
                if (_reverseEngineering != null)
                {
                    _reverseEngineering.RequestStop();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Reloads the document.
        /// </summary>
        /// <param name="libraryDocument">The library document.</param>
        /// <param name="documentPackage">The document package.</param>
        public void ReloadDocument(LibraryDocument libraryDocument, DocumentPackage documentPackage)
        {
            // Nothing happens when there is no package to reload from or no open gap analysis
            // file.
            if (documentPackage == null || CurrentGapAnalysisFile == null)
            {
                return;
            }

            // Names the person who last changed the library copy, falling back to a default label
            // when that name is empty.
            var lastContributor = !string.IsNullOrEmpty(libraryDocument.LastContributor)
                                      ? libraryDocument.LastContributor
                                      : ResourceUtil.GetResource(_resourceManager,
                                                                 "lblGapAnalysisReloadDocumentLastContributorDefaultValue");

            var reloadTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisReloadDocumentQuestion");
            var reloadQuestion = string.Format(
                ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisReloadDocumentQuestion"), lastContributor);

            // Only a Yes answer exports the library copy to the temporary folder and reloads it,
            // replacing the model in the view.
            if (_view.ShowQuestion(new QuestionMessage(reloadTitle, reloadQuestion, MessageBoxButton.YesNo)) ==
                DialogResult.Yes)
            {
                DocumentLibraryUtil.ExportDocumentToLocalFolder(
                    CurrentGapAnalysisFile.LibraryFile.LibraryDocument, documentPackage, LibraryUtil.TempPath);
                LoadGapAnalysis(CurrentGapAnalysisFile);
            }

            // The library metadata is copied even when the user declines, so later lock and
            // read-only checks use the current server state.
            CurrentGapAnalysisFile.LibraryFile.LibraryDocument.LastModifiedDate = libraryDocument.LastModifiedDate;
            CurrentGapAnalysisFile.LibraryFile.LibraryDocument.LockOwner = libraryDocument.LockOwner;
            CurrentGapAnalysisFile.LibraryFile.LibraryDocument.IsReadOnly = libraryDocument.IsReadOnly;
            CurrentGapAnalysisFile.LibraryFile.LibraryDocument.LastContributor = libraryDocument.LastContributor;

            // Save stays enabled unless the updated document is read-only or locked by another
            // user.
            _view.SaveGapAnalysisEnabled = !LibraryDocumentUtil.IsReadOnlyOrLockedByOther(libraryDocument);
        }

        /// <summary>
        /// Removes the recent file.
        /// </summary>
        /// <param name="documentPackageType">Type of the document package.</param>
        /// <param name="file">The file.</param>
        public static void RemoveRecentFile(DocumentPackageType documentPackageType, string file)
        {
            // Recent-file lists are kept per document type and per library path, so the current
            // library path scopes the removal.
            RecentlyOpenedFiles.RemoveRecentFile(documentPackageType, file, Adapter.Instance.CurrentLibraryPath);
        }

        /// <summary>
        /// Views the menu file drop down opening.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_MenuFile_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Both recent lists are re-read each time the File menu opens, so entries added or
                // removed elsewhere show up without further wiring.
                _view.RecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(
                    DocumentPackageType.GapAnalysis, Adapter.Instance.CurrentLibraryPath);
                _view.RecentGapAnalysisFiltersFiles = ApplicationContext.Instance.RecentFiles.GetFiles(
                        DocumentPackageType.ExportOfGapAnalysisFilters, Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the new gap analysis_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_NewGapAnalysis_Clicked(object sender, EventArgs e)
        {
            // ConfirmClose may save or discard the current work and clears CurrentGapAnalysisFile
            // when it returns true; a new comparison only starts after that.
            try
            {
                // close current profile
                if (ConfirmClose())
                {
                    // show profile selection control
                    ManageSteps(GapAnalysisStep.ComparisonSelection);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the open profile_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_OpenGapAnalysis_Clicked(object sender, EventArgs e)
        {
            try
            {
                // close current profile
                if (ConfirmClose())
                {
                    // open profile selection
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlOpenGapAnalysisDialog");
                    // The dialog offers both library and local files; a null result means the user
                    // cancelled.
                    var dialogResult = _view.ShowOpenDialog(title, DocumentPackageType.GapAnalysis, OpenDialogType.LibraryAndLocalFile);

                    if (dialogResult != null)
                    {
                        // Library entries are only usable once they have a local copy, so an empty
                        // LocalFullName is ignored silently.
                        if (!string.IsNullOrEmpty(dialogResult.LocalFullName))
                        {
                            OpenGapAnalysis(dialogResult.OpenEntry);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the save profile_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_SaveGapAnalysis_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Save writes in place when possible and falls back to Save As for a new,
                // read-only or foreign-locked file.
                SaveGapAnalysis();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the save profile as_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_SaveAsGapAnalysis_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Always asks for a new target, even when a current file exists.
                SaveAs();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the save all_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_SaveAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A null side saves whichever of the reference and query specifications need it;
                // the gap analysis itself is then written only if it is unsaved or its library
                // document is dirty.
                SaveSpecifications(null);

                if (!_view.GapAnalysisData.IsSaved || (_view.GapAnalysisData.GapAnalysisDocument != null && _view.GapAnalysisData.GapAnalysisDocument.IsDirty))
                {
                    SaveGapAnalysis();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the save report_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_SaveReport_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Source reference profile, 
                // source query profile
                // filtered report tree
                if (_view.GapAnalysisData != null &&
                    _view.GapAnalysisData.ReferenceSpecificationDefinition != null &&
                     _view.GapAnalysisData.QuerySpecificationDefinition != null &&
                     _view.GapAnalysisData.GapAnalysisFilter != null)
                {
                    // The report is written as a spreadsheet; the extension's registration decides
                    // whether the file can be opened automatically afterwards.
                    var saveDialogDefaultExtension =
                        DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.GapAnalysisSpreadsheetReport);
                    var saveDialogDefaultExtensionIsRegistered = FileUtil.IsFileTypeRegistered(saveDialogDefaultExtension);
                    // With no program registered for the extension the user must confirm; any
                    // answer but Yes abandons the report before any dialog opens.
                    if (!saveDialogDefaultExtensionIsRegistered)
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, "ttlSaveReportExtensionNotHandle");
                        var question = string.Format(
                            ResourceUtil.GetResource(_resourceManager, "lblSaveReportExtensionNotHandle"),
                            saveDialogDefaultExtension);
                        if (_view.ShowQuestion(new QuestionMessage(title, question, MessageBoxButton.YesNo)) != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    var saveDialogTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisControl_SaveGapAnalysisReport");
                    var saveDialogFileName =
                        ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisControl_SaveGapAnalysisReportFilename");

                    var saveDialogResult = _view.ShowLocalSaveDialog(saveDialogTitle,
                        DocumentPackageType.GapAnalysisSpreadsheetReport, saveDialogFileName);

                    if (saveDialogResult != null && saveDialogResult.SaveEntry != null)
                    {
                        var selectedFile = new OpenSaveEntry(saveDialogResult.LocalFullName);
                        // Loops until the chosen file is no longer in use: Retry checks again and
                        // Cancel abandons the report without writing.
                        while (FileUtil.FileInUse(saveDialogResult.LocalFullName))
                        {
                            var titleInUse = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysis_SaveDeIdenticationReportFileInUse");
                            var descriptionInUse = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysis_SaveDeIdenticationReportFileInUse");

                            if (_view.ShowQuestion(new QuestionMessage(titleInUse, descriptionInUse, MessageBoxButton.CancelRetry, false, false)) == DialogResult.Cancel)
                            {
                                return;
                            }
                        }

                        var message = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysis_SavingReport");
                        // The wait icon stays up while the report is built; both inner catch
                        // blocks fall through to HideWaitIcon.
                        _view.ShowWaitIcon(message);

                        try
                        {
                            // The report receives both specification definitions, both difference
                            // sets and the filtered entry indexes, so it follows the filters
                            // currently applied in the result view.
                            var createArgs = new CreateReportArgs();

                            createArgs.FilePath = saveDialogResult.LocalFullName;
                            createArgs.ReferenceLibraryDocument = _view.GapAnalysisData.ReferenceLibraryDocument;
                            createArgs.QueryLibraryDocument = _view.GapAnalysisData.QueryLibraryDocument;
                            createArgs.ReferenceSpecificationDefinition = _view.GapAnalysisData.ReferenceSpecificationDefinition;
                            createArgs.QuerySpecificationDefinition = _view.GapAnalysisData.QuerySpecificationDefinition;
                            createArgs.GapAnalysisDifferences1 = _view.GapAnalysisData.GapAnalysisDifferences1;
                            createArgs.GapAnalysisDifferences2 = _view.GapAnalysisData.GapAnalysisDifferences2;
                            createArgs.CompareFieldByPosition = _view.GapAnalysisData.CompareFieldByPosition;
                            createArgs.IncludeDataColumn = _view.GapAnalysisData.CompareFieldData;
                            createArgs.FilteredTriggerEventEntryIndexes = _view.GapAnalysisData.FilteredTriggerEventEntryIndexes;
                            createArgs.FilteredSegmentEntryIndexes = _view.GapAnalysisData.FilteredSegmentEntryIndexes;
                            createArgs.FilteredFieldEntryIndexes = _view.GapAnalysisData.FilteredFieldEntryIndexes;
                            createArgs.FilteredTableEntryIndexes = _view.GapAnalysisData.FilteredTableEntryIndexes;
                           
                            // Without a result presenter the report gets no column selection and
                            // uses whatever the arguments default to.
                            if (_gapAnalysisResultControlPresenter != null)
                            {
                                createArgs.ColumnSelection = _gapAnalysisResultControlPresenter.GetReportColumnSelection();
                            }

                            GapAnalysisReport.CreateReport(createArgs);

                            // The new report is opened with the program registered for its
                            // extension, only when that registration existed before saving.
                            if (saveDialogDefaultExtensionIsRegistered)
                            {
                                System.Diagnostics.Process.Start(saveDialogResult.LocalFullName);
                            }
                        }
                        catch (PackageException packageExcepion)
                        {
                            // An export failure to the local folder is an expected case, shown
                            // with the exception's own message; other package errors get the
                            // generic export-error texts.
                            if (packageExcepion.Type == PackageExceptionType.UnableToExportToLocalFolder)
                            {
                                ErrorUtil.LogError(packageExcepion);
                                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysis_ExportToExcelError");
                                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, packageExcepion.Message));
                            }
                            else
                            {
                                ManageException(ErrorType.Unknown, "ttlGapAnalysis_ExportToExcelError", "lblGapAnalysis_ExportToExcelError", packageExcepion);
                            }
                        }
                        catch (Exception exception)
                        {
                            ManageException(ErrorType.Unknown, exception);
                        }
                        _view.HideWaitIcon();
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the save specification_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ObjectEventArgs"/> instance containing the event data.</param>
        private void View_SaveSpecification_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The side arrives boxed in ObjectEventArgs; anything that is not a
                // GapAnalysisSide becomes null, which saves both sides.
                SaveSpecifications(e.Object as GapAnalysisSide?);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// View_s the recent profile_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ObjectEventArgs"/> instance containing the event data.</param>
        private void View_RecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // close current profile
                if (ConfirmClose())
                {
                    // The loading icon covers name resolution and the load; it is hidden before
                    // any warning so the dialog is not hidden behind it.
                    _view.ShowLoadingIcon();

                    var loaded = false;
                    var file = e.Object as string;
                    if (!string.IsNullOrEmpty(file))
                    {
                        // A name that no longer resolves to an entry means the file is gone; a
                        // failed load is reported, and removed from the list, inside
                        // LoadGapAnalysis, so loaded only records whether the name resolved.
                        var openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(file);
                        if (openEntry != null)
                        {
                            OpenGapAnalysis(openEntry);
                            loaded = true;
                        }
                    }

                    _view.HideLoadingIcon();

                    // The missing entry is removed from the recent list after the warning so the
                    // menu stops offering it.
                    if (!loaded)
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisRecentFileNotFoundWarning");
                        var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisRecentFileNotFoundWarning");
                        _view.ShowWarning(new WarningMessage(title, description));
                        RemoveRecentFile(DocumentPackageType.GapAnalysis, file);
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the quit_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Quit_Clicked(object sender, EventArgs e)
        {
            try
            {
                // close current profile
                if (ConfirmClose())
                {
                    // CloseGapAnalysis releases library locks and raises Closed once the user has
                    // agreed to leave.
                    CloseGapAnalysis();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the cancel loading_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_CancelLoading_Clicked(object sender, EventArgs e)
        {
            try
            {
                // cancel loading
                CancelLoading();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        #region Configure

        /// <summary>
        /// Views the sync attribute and columns_ changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_SyncColumnsWithAttributes_Changed(object sender, EventArgs e)
        {
            try
            {
                // When column sync is switched on, each of the four result grids re-derives its
                // columns from its selected attributes and the saved visible-column lists are
                // cleared; either way the analysis is marked changed.
                if (_view.GapAnalysisData != null)
                {
                    if (_gapAnalysisResultControlPresenter != null && _view.GapAnalysisData.SyncColumnsWithAttributes)
                    {
                        _gapAnalysisResultControlPresenter.SyncColumnsWithAttributes(
                            SpecificationFilterType.Message);
                        _gapAnalysisResultControlPresenter.SyncColumnsWithAttributes(
                            SpecificationFilterType.Segment);
                        _gapAnalysisResultControlPresenter.SyncColumnsWithAttributes(
                            SpecificationFilterType.DataType);
                        _gapAnalysisResultControlPresenter.SyncColumnsWithAttributes(
                            SpecificationFilterType.Table);

                        _view.GapAnalysisData.TriggerEventVisibleColumns = null;
                        _view.GapAnalysisData.SegmentVisibleColumns = null;
                        _view.GapAnalysisData.FieldVisibleColumns = null;
                        _view.GapAnalysisData.TableVisibleColumns = null;
                    }

                    SetGapAnalysisChangeStatus(true);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the configure filter element_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_ConfigureFilterElement_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The dialog shows the current ShowAllFilterElements setting as the
                // DisplayNoWantedAttributes flag; its Ok and Cancel handlers are attached on every
                // opening and removed by CloseConfigureFilterElement.
                var configureFilterElementTitle = ResourceUtil.GetResource(_resourceManager,
                                                          "ttlGapAnalysisConfigureFilterElementDialog");
                var configureFilterElementPresenter = _view.ShowConfigureFilterElementDialog(configureFilterElementTitle);
                var data = _view.GapAnalysisData.ShowAllFilterElements ? GapAnalysisOptions.DisplayNoWantedAttributes : GapAnalysisOptions.None;
                configureFilterElementPresenter.DisplayData(data);
                configureFilterElementPresenter.Cancel_Clicked += ConfigureFilterElementPresenter_Cancel_Clicked;
                configureFilterElementPresenter.Ok_Clicked += ConfigureFilterElementPresenter_Ok_Clicked;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the configure gap settings_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_ConfigureGapSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Shows the current CompareFieldByPosition setting as the CompareItemsByPosition
                // flag; the handlers attached here are removed by CloseConfigureGapSettings.
                var configureGapSettingsTitle = ResourceUtil.GetResource(_resourceManager,
                                                          "ttlGapAnalysisConfigureGapSettingsDialog");
                var configureGapSettingsPresenter = _view.ShowConfigureGapSettingsDialog(configureGapSettingsTitle);
                var data = _view.GapAnalysisData.CompareFieldByPosition ? GapAnalysisOptions.CompareItemsByPosition : GapAnalysisOptions.None;
                configureGapSettingsPresenter.DisplayData(data);
                configureGapSettingsPresenter.Cancel_Clicked += ConfigureGapSettingsPresenter_Cancel_Clicked;
                configureGapSettingsPresenter.Ok_Clicked += ConfigureGapSettingsPresenter_Ok_Clicked;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the sending application_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_SendingApplication_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Builds one option per side: each names one specification as the sender, and the
                // two descriptions pass the left and right names in opposite order, so each text
                // reads from its own sender's point of view.
                var sendingApplicationTitle = ResourceUtil.GetResource(_resourceManager,
                                                          "ttlSendingSystemSpecificationDialog");
                var sendingApplicationPresenter = _view.ShowSendingSystemSpecificationDialog(sendingApplicationTitle);
                var sendingSystemType = _view.GapAnalysisData.SendingSystemType;
                var sending1 = string.Format(ResourceUtil.GetResource(_resourceManager,
                                                          "lblGapAnalysisSendingSystemSpecification1Text"), _view.GapAnalysisData.LeftSpecificationName);
                var sending2 = string.Format(ResourceUtil.GetResource(_resourceManager,
                                                          "lblGapAnalysisSendingSystemSpecification2Text"), _view.GapAnalysisData.RightSpecificationName);
                var description1 = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSendingSystemSpecification1Description"),
                    _view.GapAnalysisData.LeftSpecificationName, _view.GapAnalysisData.RightSpecificationName);
                var description2 = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSendingSystemSpecification2Description"),
                    _view.GapAnalysisData.RightSpecificationName,_view.GapAnalysisData.LeftSpecificationName);

                sendingApplicationPresenter.DisplayData(sendingSystemType, sending1, description1, sending2, description2);
                sendingApplicationPresenter.Cancel_Clicked += SendingApplicationPresenter_Cancel_Clicked;
                sendingApplicationPresenter.Ok_Clicked += SendingApplicationPresenter_Ok_Clicked;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        // general settings

        /// <summary>
        /// Views the ignore case_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_IgnoreCase_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Re-running the Finished step rebuilds the result display from the current model;
                // because that step resets the change flag to unchanged, the flag is set to
                // changed only afterwards.
                ManageSteps(GapAnalysisStep.Finished);
                SetGapAnalysisChangeStatus(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the use fuzzy matching_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_UseFuzzyMatching_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Same order as the ignore-case handler: rebuild the results first, then mark the
                // analysis changed, since the Finished step clears the flag.
                ManageSteps(GapAnalysisStep.Finished);
                SetGapAnalysisChangeStatus(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the use strict usage comparison_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_UseStrictUsageComparison_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the results and then marks the analysis changed, in the same order and
                // for the same reason as the other comparison options.
                ManageSteps(GapAnalysisStep.Finished);
                SetGapAnalysisChangeStatus(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the apply filters import_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_FiltersImport_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Opens the filter-set selector; its Closed handler applies the chosen set and
                // continues the comparison through ProcessGapAnalysisComparison.
                ShowGapAnlaysisFiltersSelector();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Views the filters export_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_FiltersExport_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Offers library or local saving under a newly generated default name; a null
                // result or a missing SaveEntry means the user cancelled.
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSaveFiltersFile");
                var saveDialogResult = _view.ShowSaveDialog(title, DocumentPackageType.ExportOfGapAnalysisFilters,
                    DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.ExportOfGapAnalysisFilters));
                if (saveDialogResult != null && saveDialogResult.SaveEntry != null)
                {
                    // Visible columns are first taken from the grids into the model, because the
                    // exported filter set copies them from the model.
                    var reportColumnSelection = _gapAnalysisResultControlPresenter.GetReportColumnSelection();
                    _view.GapAnalysisData.TriggerEventVisibleColumns = reportColumnSelection.TriggerEventColumns;
                    _view.GapAnalysisData.SegmentVisibleColumns = reportColumnSelection.SegmentColumns;
                    _view.GapAnalysisData.FieldVisibleColumns = reportColumnSelection.FieldColumns;
                    _view.GapAnalysisData.TableVisibleColumns = reportColumnSelection.TableColumns;

                    // Attribute sets are copied into new sets, with null kept as null; visible
                    // columns are exported only while column sync is off, otherwise they are null;
                    // difference filters are assigned as they are.
                    GapAnalysisFilters gapAnalysisFilters = new GapAnalysisFilters()
                        {
                            GapAnalysisOptions = _view.GapAnalysisData.GapAnalysisOptions, 
                            SendingSystemType = _view.GapAnalysisData.SendingSystemType, 
                            SyncColumnsWithAttributes = _view.GapAnalysisData.SyncColumnsWithAttributes,
                            MessageAttributes = _view.GapAnalysisData.GapAnalysisFilter.MessageAttributes != null? new HashSet<DifferenceAttributeType>(_view.GapAnalysisData.GapAnalysisFilter.MessageAttributes) : null,
                            SegmentAttributes = _view.GapAnalysisData.GapAnalysisFilter.SegmentAttributes != null? new HashSet<DifferenceAttributeType>(_view.GapAnalysisData.GapAnalysisFilter.SegmentAttributes) : null,
                            SegmentGroupLinkAttributes = _view.GapAnalysisData.GapAnalysisFilter.SegmentGroupLinkAttributes != null? new HashSet<DifferenceAttributeType>(_view.GapAnalysisData.GapAnalysisFilter.SegmentGroupLinkAttributes) : null,
                            SegmentLinkAttributes = _view.GapAnalysisData.GapAnalysisFilter.SegmentLinkAttributes != null? new HashSet<DifferenceAttributeType>(_view.GapAnalysisData.GapAnalysisFilter.SegmentLinkAttributes) : null,
                            DataTypeAttributes = _view.GapAnalysisData.GapAnalysisFilter.DataTypeAttributes != null? new HashSet<DifferenceAttributeType>(_view.GapAnalysisData.GapAnalysisFilter.DataTypeAttributes) : null,
                            FieldLinkAttributes = _view.GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes != null? new HashSet<DifferenceAttributeType>(_view.GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes) : null,
                            TableAttributes = _view.GapAnalysisData.GapAnalysisFilter.TableAttributes != null? new HashSet<DifferenceAttributeType>(_view.GapAnalysisData.GapAnalysisFilter.TableAttributes) : null,
                            TableEntryAttributes = _view.GapAnalysisData.GapAnalysisFilter.TableEntryAttributes != null? new HashSet<DifferenceAttributeType>(_view.GapAnalysisData.GapAnalysisFilter.TableEntryAttributes) : null,
                            TriggerEventVisibleColumns = !_view.GapAnalysisData.SyncColumnsWithAttributes? new HashSet<string>(_view.GapAnalysisData.TriggerEventVisibleColumns) : null,
                            SegmentVisibleColumns = !_view.GapAnalysisData.SyncColumnsWithAttributes? new HashSet<string>(_view.GapAnalysisData.SegmentVisibleColumns) : null,
                            FieldVisibleColumns = !_view.GapAnalysisData.SyncColumnsWithAttributes? new HashSet<string>(_view.GapAnalysisData.FieldVisibleColumns) : null,
                            TableVisibleColumns = !_view.GapAnalysisData.SyncColumnsWithAttributes? new HashSet<string>(_view.GapAnalysisData.TableVisibleColumns) : null,
                            TriggerEventDifferenceFilters = _view.GapAnalysisData.TriggerEventDifferenceFilters,
                            SegmentDifferenceFilters = _view.GapAnalysisData.SegmentDifferenceFilters,
                            FieldDifferenceFilters = _view.GapAnalysisData.FieldDifferenceFilters,
                            TableDifferenceFilters = _view.GapAnalysisData.TableDifferenceFilters,
                        };

                    // The file is written locally first and then imported or replaced in the
                    // library only when the user chose a library target.
                    GapAnalysisFiltersUtil.SaveGapAnalysisFilters(saveDialogResult.LocalFullName, gapAnalysisFilters);
                    if (saveDialogResult.UseLibrary)
                    {
                        DocumentLibraryUtil.Instance.ImportOrReplaceDocument(saveDialogResult.SaveEntry);
                    }
                    // The export is added to the recent filters list, and the analysis is marked
                    // changed, whichever target was chosen.
                    AddRecentFile(DocumentPackageType.ExportOfGapAnalysisFilters, saveDialogResult.SaveEntry);
                    SetGapAnalysisChangeStatus(true);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// View_s the recent gap analysis filters file_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Almevan.Shared.ObjectEventArgs"/> instance containing the event data.</param>
        private void View_RecentGapAnalysisFiltersFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // A null event or a non-string object gives a null path, which ends the handler
                // without a message.
                var filePath = e != null ? e.Object as string : null;
                if (!string.IsNullOrEmpty(filePath))
                {
                    var openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(filePath, true);
                    if (openEntry != null)
                    {
                        // The unknown-version handler is attached just for this read and removed
                        // in finally, so it asks the user only during this call.
                        GapAnalysisFiltersUtil.UnknownVersionReading += GapAnalysisFiltersUtil_UnknownVersionReading;
                        var gapAnalysisFilters = GapAnalysisFiltersUtil.LoadGapAnalysisFilters(openEntry.LocalFullName);
                        if (gapAnalysisFilters != null)
                        {
                            // The loaded filters are applied to the model, the results rebuilt,
                            // and the analysis then marked changed, since the Finished step resets
                            // that flag.
                            _view.GapAnalysisData.ApplyGapAnalysisFilters(gapAnalysisFilters);
                            AddRecentFile(DocumentPackageType.ExportOfGapAnalysisFilters, openEntry);
                            ManageSteps(GapAnalysisStep.Finished);
                            SetGapAnalysisChangeStatus(true);
                        }
                        else
                        {
                            // A null read result means the file could not be parsed as a filter
                            // set; the problem is shown and the entry is removed from the recent
                            // list.
                            ManageGapAnalysisFilterOpenFileProblem(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisFilterInvalidFile"), filePath);
                        }
                    }
                    else
                    {
                        // An unresolved name means the file no longer exists; it is reported the
                        // same way and dropped from the recent list.
                        ManageGapAnalysisFilterOpenFileProblem(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisFilterNotFound"), filePath);
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
            finally
            {
                GapAnalysisFiltersUtil.UnknownVersionReading -= GapAnalysisFiltersUtil_UnknownVersionReading;
            }
        }

        /// <summary>
        /// Shared error path for filter files: shows an expected error with the given message and
        /// removes the path from the recent filters list.
        /// </summary>
        private void ManageGapAnalysisFilterOpenFileProblem(string message, string path)
        {
            var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisFilterOpenFileProblem");
            _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, message));
            RemoveRecentFile(DocumentPackageType.ExportOfGapAnalysisFilters, path);
        }
        #endregion // Configure

        #region LogReferenceSelection event

        /// <summary>
        /// Logs the reference selection_ loading_ progress.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Almevan.Shared.LoadingProgressEventArgs"/> instance containing the event data.</param>
        private void LogReferenceSelection_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            try
            {
                // Builds the status line from the current index and total; a total of int.MaxValue
                // means the count is unknown, so a placeholder text replaces the number.
                if (e != null && _view.GapAnalysisData != null)
                {
                    var totalUndefinedMessage = ResourceUtil.GetResource(_resourceManager,
                                                                         "msgLoadingHL7MessageLogUnknownNumber");
                    var message = string.Format(ResourceUtil.GetResource(_resourceManager,
                        "msgLoadingHL7MessageLog"), e.IndexCurrentElement,
                        e.TotalElement < int.MaxValue
                            ? e.TotalElement.ToString()
                            : totalUndefinedMessage);

                    // UpdateMessageLoadingStatus marshals to the UI thread itself, so progress
                    // events raised on a loader thread can call it directly.
                    UpdateMessageLoadingStatus(e, message);

                    // On completion both loading handlers are removed so a later StartLoading does
                    // not report twice, then reverse engineering starts on the loaded messages.
                    if (e.Finished)
                    {
                        _view.GapAnalysisData.Loading_Progress -= LogReferenceSelection_Loading_Progress;
                        _view.GapAnalysisData.Loading_Error -= LogReferenceSelection_Loading_Error;
                        ReverseEngineerMessageList();
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Logs the reference selection_ loading_ error.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Almevan.Shared.LoadingErrorEventArgs"/> instance containing the event data.</param>
        private void LogReferenceSelection_Loading_Error(object sender, LoadingErrorEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // Loader errors are reported through ManageException; loading itself is not
                    // stopped here.
                    ManageException(ErrorType.Unknown, e.Exception);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        #endregion // LogReferenceSelection event

        #region LogReferenceSelectorControlPresenter event

        /// <summary>
        /// Logs the reference selector control presenter_ next_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="LogReferenceSelectionEventArgs"/> instance containing the event data.</param>
        private void LogReferenceSelectorControlPresenter_Next_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogReferenceSelection != null)
                {
                    // The selector's result becomes the shared model, replacing the one built for
                    // the selection step; every later step reads _view.GapAnalysisData.
                    _view.GapAnalysisData = e.LogReferenceSelection as GapAnalysisModel;
                    // The selector answers with the query side chosen (a profile or messages); the gap analysis reads its own names.
                    _view.GapAnalysisData.SelectionType = _view.GapAnalysisData.SelectionType == LogReferenceSelectionType.SpecificationVsFileOrSpecification ? LogReferenceSelectionType.LibrarySpecificationAndLogFile : LogReferenceSelectionType.Specification;
                    // With no default filter set configured the user picks one in the selector
                    // dialog; otherwise the default is applied and the comparison proceeds at
                    // once.
                    if (string.IsNullOrEmpty(Context.Instance.DefaultGapAnalysisFilters))
                    {
                        ShowGapAnlaysisFiltersSelector();
                    }
                    else
                    {
                        ProcessGapAnalysisComparison(Context.Instance.DefaultGapAnalysisFilters);
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Logs the reference selector control presenter_ cancel_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void LogReferenceSelectorControlPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The selector is detached and dropped before closing, so none of its events reach
                // this presenter after the window closes.
                _logReferenceSelectorControlPresenter.Next_Clicked -= LogReferenceSelectorControlPresenter_Next_Clicked;
                _logReferenceSelectorControlPresenter.Cancel_Clicked -= LogReferenceSelectorControlPresenter_Cancel_Clicked;
                _logReferenceSelectorControlPresenter = null;
                CloseGapAnalysis();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        #endregion // LogReferenceSelectorControlPresenter event

        #region ReverseEngineering event

        /// <summary>
        /// Reverses the engineering_ reverse engineering_ error.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ReverseEngineeringErrorEventArgs"/> instance containing the event data.</param>
        private void ReverseEngineering_ReverseEngineering_Error(object sender, ReverseEngineeringErrorEventArgs e)
        {
            // Engine errors can be raised off the UI thread; ShowError marshals to the UI thread
            // itself before reporting.
            ShowError(ErrorType.Unknown, e.Exception);
        }

        /// <summary>
        /// Reverses the engineering_ reverse engineering_ step.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Almevan.Shared.HL7.ReverseEngineeringProgressEventArgs"/> instance containing the event data.</param>
        private void ReverseEngineering_ReverseEngineering_Step(object sender, ReverseEngineeringProgressEventArgs e)
        {
            try
            {
                // Turns one engine progress event into progress-tracker updates; nothing happens
                // when the event is null or no progress dialog is open.
                if (e != null && _reverseEngineeringProgressControlPresenter != null)
                {
                    // Step names arrive with the first element (index 0 or 1) and set up the
                    // tracker's rows before any status is applied.
                    if (e.IndexCurrentElement <= 1 && e.StepNames != null)
                    {
                        _reverseEngineeringProgressControlPresenter.SetProgress(e.StepNames);
                    }

                    string elementTitle = null;
                    string elementProgression = null;
                    string subElementTitle = null;
                    string subElementProgression = null;

                    // The position text is built whenever an index or a total is known; the title
                    // says initializing during data-type analysis, otherwise it names the current
                    // element when that is a non-empty string.
                    if (e.IndexCurrentElement > 0 || e.TotalElement > 0)
                    {
                        elementProgression =
                            string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressElementPosition"), e.IndexCurrentElement,
                            e.TotalElement);

                        if (e.Step == ReverseEngineeringStep.DataTypeAnalysis)
                        {
                            elementTitle = ResourceUtil.GetResource(_resourceManager,
                                                                    "lblReverseEngineeringProgressElementInitializing");
                        }
                        else if (!string.IsNullOrEmpty(e.CurrentElement as string))
                        {
                            elementTitle =
                                string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressElementAnalyzing"), e.CurrentElement);
                        }
                    }

                    // Sub-element texts are produced only when the event reports sub-elements;
                    // otherwise they stay null.
                    if (e.TotalSubElement > 0)
                    {
                        subElementTitle =
                            string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressDescription"), e.CurrentElement,
                            e.IndexCurrentSubElement);

                        subElementProgression = string.Format(
                            ResourceUtil.GetResource(_resourceManager,
                                                     "lblReverseEngineeringProgressDescriptionPosition"),
                            e.IndexCurrentSubElement, e.TotalSubElement);
                    }

                    // Tracker rows are zero-based: with IndexCurrentElement 3 and a title, row 1
                    // is marked Ended and row 2 InProgress; without a title only row 2 is set, and
                    // an interaction request marks that row InteractionNeeded.
                    if (!e.Finished)
                    {
                        if (e.InteractionNeeded)
                        {
                            _reverseEngineeringProgressControlPresenter.SetProgress(
                                elementTitle, elementProgression,
                                e.IndexCurrentElement - 1,
                                ProgressTrackerStepStatus.InteractionNeeded, null, null);
                        }
                        else if (elementTitle == null)
                        {
                            _reverseEngineeringProgressControlPresenter.SetProgress(
                                elementTitle, elementProgression,
                                e.IndexCurrentElement - 1,
                                ProgressTrackerStepStatus.InProgress, string.Empty, string.Empty);
                        }
                        else
                        {
                            _reverseEngineeringProgressControlPresenter.SetProgress(
                                elementTitle, elementProgression,
                                e.IndexCurrentElement - 2,
                                ProgressTrackerStepStatus.Ended,
                                string.Empty, string.Empty);

                            _reverseEngineeringProgressControlPresenter.SetProgress(
                                elementTitle, elementProgression,
                                e.IndexCurrentElement - 1,
                                ProgressTrackerStepStatus.InProgress,
                                subElementTitle, subElementProgression);
                        }
                    }
                    else
                    {
                        // The final event closes row IndexCurrentElement - 1, so with index 5 row
                        // 4 is marked Ended.
                        _reverseEngineeringProgressControlPresenter.SetProgress(
                            elementTitle, elementProgression,
                            e.IndexCurrentElement - 1,
                            ProgressTrackerStepStatus.Ended,
                            string.Empty, string.Empty);
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Reverses the engineering_ segment analysis step_ finished.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ReverseEngineering_SegmentAnalysisStep_Finished(object sender, EventArgs e)
        {
            try
            {
                // Segment analysis finishing is what starts the data-type step; the two engine
                // steps run in this order only because of this handler.
                if (_reverseEngineering != null)
                {
                    _reverseEngineering.StartDataTypeAnalysisStep();
                }
            }
            catch (Exception exception)
            {
                ShowError(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Reverses the engineering_ data type analysis step_ finished.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ReverseEngineering_DataTypeAnalysisStep_Finished(object sender, EventArgs e)
        {
            try
            {
                // The run is over, so all four engine handlers are removed before the result is
                // used.
                _reverseEngineering.ReverseEngineering_Error -= ReverseEngineering_ReverseEngineering_Error;
                _reverseEngineering.ReverseEngineering_Step -= ReverseEngineering_ReverseEngineering_Step;
                _reverseEngineering.SegmentAnalysisStep_Finished -= ReverseEngineering_SegmentAnalysisStep_Finished;
                _reverseEngineering.DataTypeAnalysisStep_Finished -= ReverseEngineering_DataTypeAnalysisStep_Finished;

                // Clearing ReverseEngineeredLibraryDocument makes SaveSpecifications offer to save
                // the generated specification as a new profile; it then becomes the query
                // definition and LoadingFinished opens the Finished step.
                if (_reverseEngineering.GeneratedSpecificationDefinition != null)
                {
                    _view.GapAnalysisData.ReverseEngineeredLibraryDocument = null;
                    _view.GapAnalysisData.QuerySpecificationDefinition =
                        _reverseEngineering.GeneratedSpecificationDefinition;
                    LoadingFinished();
                    // Marked changed after LoadingFinished because the Finished step itself resets
                    // the flag, and the new result has not been saved yet.
                    SetGapAnalysisChangeStatus(true);
                }
            }
            catch (Exception exception)
            {
                ShowError(ErrorType.Unknown, exception);
            }
        }

        #endregion // ReverseEngineering event

        #region ResultControlPresenter event

        /// <summary>
        /// Gaps the analysis result control presenter_ filter selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="LogFilterSelectionEventArgs"/> instance containing the event data.</param>
        private void GapAnalysisResultControlPresenter_FilterSelectionChanged(object sender, LogFilterSelectionEventArgs e)
        {
            try
            {
                // A new log filter changes which messages are analysed, so the filters and the
                // selected messages and pointers are copied into the model and reverse engineering
                // runs again on that subset.
                _view.GapAnalysisData.LogMessageSegmentFilter = e.LogFilterSelection.LogMessageSegmentFilter;
                _view.GapAnalysisData.LogDataFilter = e.LogFilterSelection.LogDataFilter;

                _view.GapAnalysisData.Messages = e.LogFilterSelection.LogDataOrder.SelectedMessages;
                _view.GapAnalysisData.MessagePointers = e.LogFilterSelection.LogDataOrder.SelectedMessagePointers;
                ReverseEngineerMessageList();
                SetGapAnalysisChangeStatus(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Gaps the analysis result control presenter_ close_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void GapAnalysisResultControlPresenter_Close_Clicked(object sender, EventArgs e)
        {
            try
            {
                // close current profile
                if (ConfirmClose())
                {
                    CloseGapAnalysis();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Gaps the analysis result control presenter_ selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void GapAnalysisResultControlPresenter_Elements_SelectionChanged(object sender, GapAnalysisElementsSelectionChangedEventArgs e)
        {
            try
            {
                // Only one tip shows at a time: the filters-selection tip wins while enabled, the
                // sending-application tip needs a field link node to be selected, and any other
                // case hides the box.
                if (ToolTipUtil.IsToolTipVisible(ToolTipType.GapAnalysis_FiltersSelection))
                {
                    var part1 = ResourceUtil.GetResource(_resourceManager, "msgTriStateTreeViewTipPart1");
                    ShowInformationBox(ToolTipType.GapAnalysis_FiltersSelection,
                                        new StringPart(part1, StringPartType.Normal));
                }
                else if (e.SelectedObject is FieldLinkFilterNode && ToolTipUtil.IsToolTipVisible(ToolTipType.GapAnalysis_DesignateSendingApplication))
                {
                    var part1 = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisDesignateSendingApplicationPart1");
                    var part2 = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisDesignateSendingApplicationPart2");
                    var part3 = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisDesignateSendingApplicationPart3");

                    ShowInformationBox(ToolTipType.GapAnalysis_DesignateSendingApplication, 
                        new StringPart(part1, StringPartType.Normal), 
                        new StringPart(part2, StringPartType.Bold), 
                        new StringPart(part3, StringPartType.Normal));
                }
                else
                {
                    _view.HideInformationBox();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }


        /// <summary>
        /// Attributes_s the selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void GapAnalysisResultControlPresenter_Attributes_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Changing which attributes are compared alters the saved analysis, so it is
                // marked changed before the optional hide-column tip appears.
                SetGapAnalysisChangeStatus(true);

                if (ToolTipUtil.IsToolTipVisible(ToolTipType.GapAnalysis_HideColumn))
                {
                    var part1 = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisHideColumnTipPart1");
                    var part2 = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisHideColumnTipPart2");
                    var part3 = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisHideColumnTipPart3");

                    ShowInformationBox(ToolTipType.GapAnalysis_HideColumn,
                        new StringPart(part1, StringPartType.Normal),
                        new StringPart(part2, StringPartType.Bold),
                        new StringPart(part3, StringPartType.Normal));
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Gaps the analysis result control presenter_ lock document_ required.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="LockLibraryDocumentEventArgs"/> instance containing the event data.</param>
        private void GapAnalysisResultControlPresenter_LockDocument_Required(object sender, LockLibraryDocumentEventArgs e)
        {
            try
            {
                // This wait text comes from the shared Resource manager, not the view's resource
                // manager.
                var title = ResourceUtil.GetResource(Resource.ResourceManager,
                                                                         "lblTryLockDocumentWaitIconLockDocument");
                _view.ShowWaitIcon(title);

                var alreadyLocked = false;
                var libraryDocument = e.LibraryDocument;
                // TryLockDocument may replace the document through ref; the status event is raised
                // only on success, with the document it returned.
                if (DocumentLibraryUtil.TryLockDocument(ref libraryDocument, ref alreadyLocked))
                {
                    OnUpdateLibraryDocumentStatus_Required(this,
                                                           new UpdateLibraryDocumentStatusEventArgs(libraryDocument,
                                                                                                    alreadyLocked));
                }

                _view.HideWaitIcon();

                // When the call reports alreadyLocked, the specification is read again from the
                // returned document and handed back through e.Document for the result presenter to
                // use.
                if (alreadyLocked)
                {
                    var specification = DocumentLibraryHL7Util.GetSpecificationDefinition(libraryDocument);
                    e.Document = specification;
                }
            }
            catch (GenericException exception)
            {
                _view.HideWaitIcon();
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, exception.Title, exception.Message));
            }
        }

        /// <summary>
        /// Gaps the analysis result control presenter_ difference filters_ selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void GapAnalysisResultControlPresenter_DifferenceFilters_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Difference filters are stored in the saved analysis, so any change to them marks
                // it unsaved.
                SetGapAnalysisChangeStatus(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Handles the FilterElement_CheckedChanged event of the GapAnalysisResultControlPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void GapAnalysisResultControlPresenter_FilterElement_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Checking or unchecking a filter element also changes the saved content, so the
                // analysis is marked changed.
                SetGapAnalysisChangeStatus(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        #endregion // ResultControlPresenter event

        #region SendingApplicationPresenter event

        /// <summary>
        /// Sendings the application presenter_ ok_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ComparisonSendingSystemTypeChangedEventArgs"/> instance containing the event data.</param>
        private void SendingApplicationPresenter_Ok_Clicked(object sender, ComparisonSendingSystemTypeChangedEventArgs e)
        {
            try
            {
                // The dialog is closed and detached first, then the new sending system applied,
                // the results rebuilt, and the analysis marked changed after the Finished step's
                // reset.
                CloseSendingSystemSpecification(sender as SendingSystemSpecificationPresenter);
                _view.GapAnalysisData.SendingSystemType = e.ComparisonSendingSystemType;
                ManageSteps(GapAnalysisStep.Finished);
                SetGapAnalysisChangeStatus(true);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Sendings the application presenter_ cancel_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SendingApplicationPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Cancel only closes and detaches the dialog; the model is left unchanged.
                CloseSendingSystemSpecification(sender as SendingSystemSpecificationPresenter);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        #endregion // SendingApplicationPresenter event

        #region ConfigureGapSettingsPresenter event

        /// <summary>
        /// Handles the Ok_Clicked event of the ConfigureGapSettingsPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ObjectEventArgs"/> instance containing the event data.</param>
        private void ConfigureGapSettingsPresenter_Ok_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                CloseConfigureGapSettings(sender as ConfigureGapSettingsPresenter);

                // A missing or non-option object counts as the flag being off; nothing happens
                // unless the value differs from the model.
                var showDifferencesFieldsAtPosition = (e.Object is GapAnalysisOptions) && ((GapAnalysisOptions)e.Object).IsFlagEnabled(GapAnalysisOptions.CompareItemsByPosition);
                if (showDifferencesFieldsAtPosition != _view.GapAnalysisData.CompareFieldByPosition)
                {
                    _view.GapAnalysisData.CompareFieldByPosition = showDifferencesFieldsAtPosition;
                    if (_view.GapAnalysisData.GapAnalysisFilter != null)
                    {
                        // Exactly one of Position and Name stays in the field link attributes, the
                        // opposite of the compare mode: comparing by position removes Position and
                        // adds Name, so a set {Position} becomes {Name}, and switching back
                        // reverses it.
                        if (_view.GapAnalysisData.CompareFieldByPosition)
                        {
                            _view.GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes.Remove(
                                           DifferenceAttributeType.Position);
                            _view.GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes.Add(
                                           DifferenceAttributeType.Name);
                        }
                        else
                        {
                            _view.GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes.Remove(
                                            DifferenceAttributeType.Name);
                            _view.GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes.Add(
                                            DifferenceAttributeType.Position);
                        }
                    }

                    // The results are rebuilt with the new mode and then marked changed, since the
                    // Finished step clears the flag.
                    ManageSteps(GapAnalysisStep.Finished);
                    SetGapAnalysisChangeStatus(true);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Handles the Cancel_Clicked event of the ConfigureGapSettingsPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ConfigureGapSettingsPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Cancel leaves the settings as they were and only releases the dialog's handlers.
                CloseConfigureGapSettings(sender as ConfigureGapSettingsPresenter);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        #endregion // ConfigureGapSettingsPresenter event

        #region ConfigureFilterElementPresenter event

        /// <summary>
        /// Handles the Cancel_Clicked event of the ConfigureFilterElementPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ConfigureFilterElementPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Cancel only closes the dialog and removes its handlers.
                CloseConfigureFilterElement(sender as ConfigureFilterElementPresenter);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Handles the Ok_Clicked event of the ConfigureFilterElementPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ObjectEventArgs"/> instance containing the event data.</param>
        private void ConfigureFilterElementPresenter_Ok_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                CloseConfigureFilterElement(sender as ConfigureFilterElementPresenter);

                // A missing or non-option object counts as off; the results are rebuilt and marked
                // changed only when the show-all value actually differs.
                var showAll = (e.Object is GapAnalysisOptions) && ((GapAnalysisOptions)e.Object).IsFlagEnabled(GapAnalysisOptions.DisplayNoWantedAttributes);
                if (showAll != _view.GapAnalysisData.ShowAllFilterElements)
                {
                    _view.GapAnalysisData.ShowAllFilterElements = showAll;
                    ManageSteps(GapAnalysisStep.Finished);
                    SetGapAnalysisChangeStatus(true);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        #endregion // ConfigureFilterElementPresenter event

        #region GapAnalysisData event

        /// <summary>
        /// Handles the GapAnalysisLoading_Error event of the gap analysis reader.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void GapAnalysisData_GapAnalysisLoading_Error(object sender, EventArgs e)
        {
            try
            {
                // The reader's error event carries no details to show, so a fixed pair of resource
                // texts is displayed.
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FileError");
                var error = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingCannotLoadHL7FileError");

                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, error));
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        #endregion // GapAnalysisData event

        #region ReverseEngineeringProgressPresenter event

        /// <summary>
        /// Handles the Cancel_Clicked event of the ReverseEngineeringProgressPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ReverseEngineeringProgressPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Stops the run, closes its progress dialog and returns to comparison selection,
                // which builds a fresh model; without an engine nothing happens, and the empty
                // catch swallows any failure.
                if (_reverseEngineering != null)
                {
                    // cancel reverse engineering
                    _reverseEngineering.RequestStop();

                    // close progress
                    CloseReverseEngineeringProgress();

                    // go back to comparison selection
                    ManageSteps(GapAnalysisStep.ComparisonSelection);
                }
            }
            catch
            {
            }
        }

        #endregion // ReverseEngineeringProgressPresenter event

        #region GapAnalysisFiltersSelectorPresenter event

        /// <summary>
        /// Handles the Closed event of the gapAnalysisFiltersSelectorPresenter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ObjectEventArgs"/> instance containing the event data.</param>
        private void gapAnalysisFiltersSelectorPresenter_Closed(object sender, ObjectEventArgs e)
        {
            try
            {
                // The selector detaches itself on close so repeated openings never stack handlers.
                var gapAnalysisFiltersSelectorPresenter = sender as GapAnalysisFiltersSelectorControlPresenter;
                if (gapAnalysisFiltersSelectorPresenter != null)
                {
                    gapAnalysisFiltersSelectorPresenter.Closed -= gapAnalysisFiltersSelectorPresenter_Closed;
                }

                // A null model means the dialog closed without a choice; the selector is then
                // asked to refresh its action visibility so the user can continue from there.
                var gapAnalysisFiltersSelectorModel = e.Object as GapAnalysisFiltersSelectorModel;
                if (gapAnalysisFiltersSelectorModel != null)
                {
                    // Custom passes the chosen file name; any predefined type passes its enum
                    // name, for example Bidirectional as "Bidirectional", which
                    // ProcessGapAnalysisComparison recognises with Enum.IsDefined.
                    var selectedGapAnalysisFilters =
                        gapAnalysisFiltersSelectorModel.SelectedGapAnalysisFiltersType ==
                        GapAnalysisFiltersType.Custom
                            ? gapAnalysisFiltersSelectorModel.GapAnalysisFiltersTypeCustomFilename
                            : gapAnalysisFiltersSelectorModel.SelectedGapAnalysisFiltersType.ToString();

                    ProcessGapAnalysisComparison(selectedGapAnalysisFilters);
                }
                else if (_logReferenceSelectorControlPresenter != null)
                {
                    _logReferenceSelectorControlPresenter.ProcessActionVisibility();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        #endregion GapAnalysisFiltersSelectorPresenter event

        /// <summary>
        /// Handles the UnknownVersionReading event of the GapAnalysisFiltersUtil control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void GapAnalysisFiltersUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            try
            {
                // Asks whether a filter file of unknown version should still be read; any answer
                // other than OK sets Cancel so the read is abandoned.
                var unknownVersionReading = ResourceUtil.GetResource(_resourceManager,
                    "ttlGapAnalysisGapAnalysisFiltersUnknownVersionReading");
                var unknownVersionReadingQuestion = ResourceUtil.GetResource(_resourceManager,
                    "lblGapAnalysisGapAnalysisFiltersUnknownVersionReading");

                e.Cancel = _view.ShowQuestion(new QuestionMessage(unknownVersionReading, unknownVersionReadingQuestion,
                    MessageBoxButton.OKCancel)) != DialogResult.OK;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:UpdateLibraryDocumentStatus_Required"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Almevan.Shared.UI.Presentation.UpdateLibraryDocumentStatusEventArgs"/> instance containing the event data.</param>
        protected void OnUpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
        {
            // Copies nothing and raises nothing when no handler is attached; the same null test
            // guards the three other raise helpers.
            if (UpdateLibraryDocumentStatus_Required != null)
            {
                UpdateLibraryDocumentStatus_Required(sender, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:UpdateSpecification_Required"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UpdateSpecificationEventArgs"/> instance containing the event data.</param>
        protected void OnUpdateSpecification_Required(object sender, UpdateSpecificationEventArgs e)
        {
            if (UpdateSpecification_Required != null)
            {
                UpdateSpecification_Required(sender, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:UpdateDocumentPackage_Required"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Almevan.Shared.UI.Presentation.UpdateDocumentPackageEventArgs"/> instance containing the event data.</param>
        protected void OnUpdateDocumentPackage_Required(object sender, UpdateDocumentPackageEventArgs e)
        {
            if (UpdateDocumentPackage_Required != null)
            { UpdateDocumentPackage_Required(sender, e); }
        }

        /// <summary>
        /// Raises the <see cref="E:Closed"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void OnClosed(object sender, EventArgs e)
        {
            if (Closed != null)
                Closed(sender, e);
        }

        /// <summary>
        /// Determines whether [is library document dirty] [the specified library document].
        /// </summary>
        /// <param name="libraryDocument">The library document.</param>
        private bool IsLibraryDocumentDirty(LibraryDocument libraryDocument)
        {
            // Counts a document as needing a save only when it exists, is dirty and has IsSaved
            // set; null documents are never dirty.
            return libraryDocument != null && libraryDocument.IsDirty && libraryDocument.IsSaved;
        }

        /// <summary>
        /// Confirms the close.
        /// </summary>
        private bool ConfirmClose()
        {
            // Returns true when the current work may be dropped; only the Finished step has work
            // to lose, so every other step passes straight through.
            var response = true;
            if (_currentStep == GapAnalysisStep.Finished)
            {
                // The gap analysis counts as dirty when unsaved in memory or when its library
                // document is dirty; either specification counts through IsLibraryDocumentDirty.
                var isGapAnalysisFileDirty = !_view.GapAnalysisData.IsSaved || (_view.GapAnalysisData.GapAnalysisDocument != null && _view.GapAnalysisData.GapAnalysisDocument.IsDirty);
                var isReferenceDocumentDirty = IsLibraryDocumentDirty(_view.GapAnalysisData.ReferenceLibraryDocument);
                var isQueryDocumentDirty = IsLibraryDocumentDirty(_view.GapAnalysisData.QueryLibraryDocument);
                if (isGapAnalysisFileDirty || isReferenceDocumentDirty || isQueryDocumentDirty)
                {
                    var title = ResourceUtil.GetResource(_resourceManager,
                                                         "ttlQuitGapAnalysisWithoutSaving");
                    var question = ResourceUtil.GetResource(
                        _resourceManager, "lblQuitGapAnalysisWithoutSaving");

                    // Cancel keeps the window (false); No discards the work (true); Yes saves the
                    // specifications and then, only if they succeeded and the gap analysis file
                    // was dirty, the gap analysis, returning the last save's result.
                    var result = _view.ShowQuestion(new QuestionMessage(title, question,
                                                                        MessageBoxButton.YesNoCancel));
                    if (result != DialogResult.Cancel)
                    {
                        if (result == DialogResult.Yes)
                        {
                            response = SaveSpecifications(null);
                            if (response && isGapAnalysisFileDirty)
                            {
                                response = SaveGapAnalysis();
                            }
                        }
                    }
                    else
                    {
                        response = false;
                    }
                }
            }

            // reinitialization
            if (response)
            {
                // Clearing the current file resets the header and the change flag, so the next
                // save of new work starts as Save As.
                CurrentGapAnalysisFile = null;
            }

            return response;
        }

        /// <summary>
        /// Opens the profile.
        /// </summary>
        /// <param name="gapAnalysisFile">The profile file.</param>
        private void OpenGapAnalysis(OpenSaveEntry gapAnalysisFile)
        {
            try
            {
                // A failed load has already shown its error in LoadGapAnalysis; the user is then
                // sent to comparison selection.
                if (!LoadGapAnalysis(gapAnalysisFile))
                {
                    ManageSteps(GapAnalysisStep.ComparisonSelection);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Saves the report.
        /// </summary>
        /// <param name="tempFile">The temp file.</param>
        /// <param name="gapAnalysisFile">The gap analysis file.</param>
        private void SaveReport(OpenSaveEntry tempFile, OpenSaveEntry gapAnalysisFile)
        {
            try
            {
                // Overwrites the destination with the temporary report copy; library errors are
                // shown with their own title and logged, others go through ManageException.
                FileUtil.Copy(tempFile.LocalFullName, gapAnalysisFile.LocalFullName, true);
            }
            catch (GenericException exception)
            {
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, exception.Title, exception.Message));
                ErrorUtil.LogError(exception);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Unknown, exception);
            }
        }

        /// <summary>
        /// Manages the steps.
        /// </summary>
        /// <param name="step">The step.</param>
        private void ManageSteps(GapAnalysisStep step)
        {
            // close tooltip
            _view.HideInformationBox();
    
            // change current step
            _currentStep = step;
    
            // update progress title 
            var progressTitle = string.Empty;
            // The Finished step has no progress title, so the progress area is cleared; the other
            // steps show their own title.
            if (step != GapAnalysisStep.Finished)
            {
                progressTitle = GapAnalysisStepUtil.GetTitle(_currentStep);
            }
    
            #region Manage current step
    
            switch (step)
            {
                // ComparisonSelection always starts from a fresh model, so any previous comparison
                // data is discarded here.
                case GapAnalysisStep.ComparisonSelection:
                    {
                        _view.MenuVisible = false;
                        // The comparison type picks the selector mode: SpecVsSpec asks for a
                        // specification versus a specification or file, anything else for a
                        // specification versus a file or specification.
                        var comparisonType = _comparisonType == GapAnalysisType.SpecVsSpec ? LogReferenceSelectionType.SpecificationVsSpecificationOrFile : LogReferenceSelectionType.SpecificationVsFileOrSpecification;
                        var titleComparisonSelectionQuerySpecification =
                            ResourceUtil.GetResource(_resourceManager,
                                "ttlGapAnalysisSelectionQuerySpecificationTitle");
                        var titleComparisonSelectionQueryLogFile = ResourceUtil.GetResource(_resourceManager,
                            "ttlGapAnalysisSelectionQueryFileTitle");

                        var titleComparisonSelection =
                            ResourceUtil.GetResource(_resourceManager,
                                                                "ttlGapAnalysisSelectionTitle");

                        _view.GapAnalysisData = new GapAnalysisModel(comparisonType,
                            titleComparisonSelection,
                            titleComparisonSelectionQuerySpecification,
                            titleComparisonSelectionQueryLogFile);
                        _view.GapAnalysisData.LowMemoryUsageModeVisible = true;
                        _view.GapAnalysisData.DisableLogTabSelection = true;
                        _view.GapAnalysisData.ResourceManager = _resourceManager;
    
                        SetProgress(progressTitle);
                        
                        // Any previous selector and result presenter are detached and dropped
                        // before a new selector opens, so stale controls cannot raise events into
                        // this presenter.
                        if (_logReferenceSelectorControlPresenter != null)
                        {
                            _logReferenceSelectorControlPresenter.Next_Clicked -=
                                LogReferenceSelectorControlPresenter_Next_Clicked;
                            _logReferenceSelectorControlPresenter.Cancel_Clicked -=
                                LogReferenceSelectorControlPresenter_Cancel_Clicked;
                            _logReferenceSelectorControlPresenter = null;
                        }
                        if (_gapAnalysisResultControlPresenter != null)
                        {
                            _gapAnalysisResultControlPresenter.Close_Clicked -=
                GapAnalysisResultControlPresenter_Close_Clicked;
                            _gapAnalysisResultControlPresenter.FilterSelectionChanged -=
                                GapAnalysisResultControlPresenter_FilterSelectionChanged;
                            _gapAnalysisResultControlPresenter.Elements_SelectionChanged -=
                                GapAnalysisResultControlPresenter_Elements_SelectionChanged;
                            _gapAnalysisResultControlPresenter.Attributes_SelectionChanged -=
                                GapAnalysisResultControlPresenter_Attributes_SelectionChanged;
                            _gapAnalysisResultControlPresenter.LockDocument_Required -=
                                GapAnalysisResultControlPresenter_LockDocument_Required;
                            _gapAnalysisResultControlPresenter.DifferenceFilters_SelectionChanged -=
                                GapAnalysisResultControlPresenter_DifferenceFilters_SelectionChanged;
                            _gapAnalysisResultControlPresenter.FilterElement_CheckedChanged -=
                                GapAnalysisResultControlPresenter_FilterElement_CheckedChanged;
                            _gapAnalysisResultControlPresenter = null;
                        }
    
                        // The selector receives the new model; its Next handler later replaces
                        // _view.GapAnalysisData with the model it returns.
                        _logReferenceSelectorControlPresenter = _view.ShowLogReferenceSelectorControl();
                        _logReferenceSelectorControlPresenter.DisplayData(_view.GapAnalysisData);
                        _logReferenceSelectorControlPresenter.Next_Clicked +=
                            LogReferenceSelectorControlPresenter_Next_Clicked;
                        _logReferenceSelectorControlPresenter.Cancel_Clicked +=
                            LogReferenceSelectorControlPresenter_Cancel_Clicked;
                    } break;

                // Uses the model handed to the constructor; LoadingFinished moves on to Finished
                // only when both specification definitions are present.
                case GapAnalysisStep.ProfileComparison:
                    {
                        _view.GapAnalysisData = _gapAnalysisModel;
                        LoadingFinished();
                    }
                    break;

                case GapAnalysisStep.Finished:
                    {
                        _view.MenuVisible = true;
                        _view.ShowLoadingIcon();
                        SetProgress(progressTitle);
                        // Every Finished step marks the analysis unchanged, so callers reporting a
                        // user change set the changed flag after calling ManageSteps.
                        SetGapAnalysisChangeStatus(false);
    
                        // The reference document and definition are replaced with new instances
                        // built from the current ones; the query side gets the same only when it
                        // is a specification, so a reverse engineered definition is kept as is.
                        _view.GapAnalysisData.ReferenceLibraryDocument = new LibraryDocument(_view.GapAnalysisData.ReferenceLibraryDocument, true);
                        _view.GapAnalysisData.ReferenceSpecificationDefinition = new SpecificationDefinition(_view.GapAnalysisData.ReferenceSpecificationDefinition);
                        _view.GapAnalysisData.DisplayRetrieveSelectionDataDistribution = ApplicationContext.Instance.IsWorkgroupEdition;
                        if (_view.GapAnalysisData.SelectionType == LogReferenceSelectionType.Specification)
                        {
                            _view.GapAnalysisData.QueryLibraryDocument = new LibraryDocument(_view.GapAnalysisData.QueryLibraryDocument, true);
                            _view.GapAnalysisData.QuerySpecificationDefinition = new SpecificationDefinition(_view.GapAnalysisData.QuerySpecificationDefinition);
                        }
    
                        // The result control is created once and reused; on reuse its handlers are
                        // removed before being added again below, so each is attached only once.
                        if ( _gapAnalysisResultControlPresenter == null)
                        {
                            _gapAnalysisResultControlPresenter = _view.ShowGapAnalysisResultControl();
                        }
                        else
                        {
                            _gapAnalysisResultControlPresenter.Close_Clicked -=
                GapAnalysisResultControlPresenter_Close_Clicked;
                            _gapAnalysisResultControlPresenter.FilterSelectionChanged -=
                                GapAnalysisResultControlPresenter_FilterSelectionChanged;
                            _gapAnalysisResultControlPresenter.Elements_SelectionChanged -=
                                GapAnalysisResultControlPresenter_Elements_SelectionChanged;
                            _gapAnalysisResultControlPresenter.Attributes_SelectionChanged -=
                                GapAnalysisResultControlPresenter_Attributes_SelectionChanged;
                            _gapAnalysisResultControlPresenter.LockDocument_Required -=
                                GapAnalysisResultControlPresenter_LockDocument_Required;
                            _gapAnalysisResultControlPresenter.DifferenceFilters_SelectionChanged -=
                                GapAnalysisResultControlPresenter_DifferenceFilters_SelectionChanged;
                            _gapAnalysisResultControlPresenter.FilterElement_CheckedChanged -=
                                GapAnalysisResultControlPresenter_FilterElement_CheckedChanged;
                        }

                        _view.HideLoadingIcon();
                        // The control is filled with the current model before the handlers are
                        // attached.
                        _gapAnalysisResultControlPresenter.DisplayData(_view.GapAnalysisData);
                        _gapAnalysisResultControlPresenter.Close_Clicked +=
                            GapAnalysisResultControlPresenter_Close_Clicked;
                        _gapAnalysisResultControlPresenter.FilterSelectionChanged +=
                            GapAnalysisResultControlPresenter_FilterSelectionChanged;
                        _gapAnalysisResultControlPresenter.Elements_SelectionChanged +=
                            GapAnalysisResultControlPresenter_Elements_SelectionChanged;
                        _gapAnalysisResultControlPresenter.Attributes_SelectionChanged +=
                            GapAnalysisResultControlPresenter_Attributes_SelectionChanged;
                        _gapAnalysisResultControlPresenter.LockDocument_Required +=
                            GapAnalysisResultControlPresenter_LockDocument_Required;
                        _gapAnalysisResultControlPresenter.DifferenceFilters_SelectionChanged +=
                            GapAnalysisResultControlPresenter_DifferenceFilters_SelectionChanged;
                        _gapAnalysisResultControlPresenter.FilterElement_CheckedChanged +=
                            GapAnalysisResultControlPresenter_FilterElement_CheckedChanged;

                        // The first-use tip appears only while that tip type is still enabled for
                        // the user.
                        if (ToolTipUtil.IsToolTipVisible(ToolTipType.GapAnalysis_SelectItemsToCompare))
                        {
                            var part1 = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisSelectItemsToComparePart1");
                            var part2 = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisSelectItemsToComparePart2");
                            var part3 = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisSelectItemsToComparePart3");
 
                            ShowInformationBox(ToolTipType.GapAnalysis_SelectItemsToCompare, 
                                new StringPart(part1, StringPartType.Normal), 
                                new StringPart(part2, StringPartType.Bold), 
                                new StringPart(part3, StringPartType.Normal));
                        }
                    }
                    break;
            }

            #endregion // Manage current step
        }

        /// <summary>
        /// Reverse engineering the specification.
        /// </summary>
        private void ReverseEngineerMessageList()
        {
            // The progress dialog opens before the engine is built, so its tracker exists when the
            // first step event arrives.
            ShowReverseEngineeringProgress();

            // Handlers of a previous engine are removed so only the new run reports to this
            // presenter.
            if (_reverseEngineering != null)
            {
                _reverseEngineering.ReverseEngineering_Error -= ReverseEngineering_ReverseEngineering_Error;
                _reverseEngineering.ReverseEngineering_Step -= ReverseEngineering_ReverseEngineering_Step;
                _reverseEngineering.SegmentAnalysisStep_Finished -= ReverseEngineering_SegmentAnalysisStep_Finished;
                _reverseEngineering.DataTypeAnalysisStep_Finished -= ReverseEngineering_DataTypeAnalysisStep_Finished;
            }

            _reverseEngineering = new ReverseEngineering();
            _reverseEngineering.FieldAnalysisType = ReverseEngineeringStep.ProbabilisticFieldAnalysis; // The stronger analyse type is used to be sure the data type isn't altered.
            // The engine works on a copy of the reference definition, and the generated definition
            // starts as that same copy rather than the model's own reference definition.
            _reverseEngineering.ReferenceSpecificationDefinition = new SpecificationDefinition(_view.GapAnalysisData.ReferenceSpecificationDefinition);
            _reverseEngineering.GeneratedSpecificationDefinition = _reverseEngineering.ReferenceSpecificationDefinition;
            _reverseEngineering.LowMemoryUsageModeEnabled = _view.GapAnalysisData.LowMemoryUsageModeEnabled;

            // The names of the source log files are recorded on the generated definition; with no
            // file messages this list is left unset.
            if (_view.GapAnalysisData.FileMessages != null && _view.GapAnalysisData.FileMessages.Count > 0)
            {
                _reverseEngineering.GeneratedSpecificationDefinition.ReverseEngineeringSourceFiles =
                    _view.GapAnalysisData.FileMessages.Keys.ToList();
            }

            // Full mode gives the engine copies of the parsed messages and their segments;
            // low-memory mode gives message and segment pointers instead, and the grouping input
            // is the same list in each mode.
            if (!_view.GapAnalysisData.LowMemoryUsageModeEnabled)
            {
                _reverseEngineering.Messages = new List<Message>(_view.GapAnalysisData.Messages);
                _reverseEngineering.Segments = MessageSegmentPair.ExtractSegmentFromMessage(_view.GapAnalysisData.Messages);
                _reverseEngineering.SegmentGrouping = _reverseEngineering.Segments;
            }
            else
            {
                _reverseEngineering.MessagePointers = new List<MessagePointer>(_view.GapAnalysisData.MessagePointers);
                _reverseEngineering.SegmentPointers = MessageSegmentPointerPair.ExtractSegmentFromMessage(_view.GapAnalysisData.MessagePointers);
                _reverseEngineering.SegmentPointerGrouping = _reverseEngineering.SegmentPointers;
            }

            // Counts distinct structures by MsgStructID in full mode and by pointer Name in
            // low-memory mode.
            var distinctMessageNames = (!_view.GapAnalysisData.LowMemoryUsageModeEnabled ? 
                _view.GapAnalysisData.Messages.Select(p => p.MsgStructID) :
                _view.GapAnalysisData.MessagePointers.Select(p => p.Name)).Distinct();

            _reverseEngineeringMessageNumber = distinctMessageNames.Count();
            // The element total adds the distinct message count to the segment count; for example
            // 2 structures and 40 segments give 42.
            _totalReverseEngineeringElementNumber = _reverseEngineeringMessageNumber + (!_view.GapAnalysisData.LowMemoryUsageModeEnabled ? _reverseEngineering.Segments.Count : _reverseEngineering.SegmentPointers.Count);
            _reverseEngineering.ReverseEngineering_Error += ReverseEngineering_ReverseEngineering_Error;
            _reverseEngineering.ReverseEngineering_Step += ReverseEngineering_ReverseEngineering_Step;
            _reverseEngineering.SegmentAnalysisStep_Finished += ReverseEngineering_SegmentAnalysisStep_Finished;
            _reverseEngineering.DataTypeAnalysisStep_Finished += ReverseEngineering_DataTypeAnalysisStep_Finished;
            // Only the segment step starts here; its completion handler starts the data-type step,
            // whose completion delivers the generated specification.
            _reverseEngineering.StartSegmentAnalysisStep();
        }

        /// <summary>
        /// Loads the profile.
        /// </summary>
        /// <param name="gapAnalysisFile">The gap analysis file.</param>
        private bool LoadGapAnalysis(OpenSaveEntry gapAnalysisFile)
        {
            XmlReader xmlReader = null;
            var loaded = false;
            var errorTitle = string.Empty;
            var errorDescription = string.Empty;
            try
            {
                _view.ShowLoadingIcon();
                // Reader error bindings are cleared before subscribing so only this presenter's
                // handler receives errors from this read; they are cleared again in finally.
                GapAnalysisReaderUtil.ClearGapAnalysisLoading_ErrorBindings();
                GapAnalysisReaderUtil.GapAnalysisLoading_Error += GapAnalysisData_GapAnalysisLoading_Error;

                // CloseInput on the reader settings means disposing the reader also closes this
                // stream.
                var documentStream = new FileStream(gapAnalysisFile.LocalFullName, FileMode.Open, FileAccess.Read);
                var readerSettings = new XmlReaderSettings
                {
                    CloseInput = true,
                };

                using (xmlReader = XmlReader.Create(documentStream, readerSettings))
                {
                     // The read model replaces the current one in the view.
                     _view.GapAnalysisData = GapAnalysisReaderUtil.ReadGapAnalysisSave(xmlReader, _resourceManager);
                }

                SetGapAnalysisFileNameHeader(gapAnalysisFile.DisplayName);
                // Only entries opened from the library keep a library document; local files leave
                // it null, which TryLockGapAnalysisDocument treats as needing no lock.
                _view.GapAnalysisData.GapAnalysisDocument = ((gapAnalysisFile.LibraryFile != null) ? gapAnalysisFile.LibraryFile.LibraryDocument : null);
                // Saving stays enabled for local files and for library documents that are not
                // read-only.
                _view.SaveGapAnalysisEnabled = (_view.GapAnalysisData.GapAnalysisDocument == null || !_view.GapAnalysisData.GapAnalysisDocument.IsReadOnly);
                // Specification saving is enabled when the reference is writable, or when a query
                // library document exists and is writable.
                _view.SaveProfilesEnabled = !_view.GapAnalysisData.ReferenceLibraryDocument.IsReadOnly || (_view.GapAnalysisData.QueryLibraryDocument != null && !_view.GapAnalysisData.QueryLibraryDocument.IsReadOnly);

                loaded = true;
                AddRecentFile(DocumentPackageType.GapAnalysis, gapAnalysisFile);
            }
            catch (GenericException exception)
            {
                // Library errors carry their own title and message; the typed handlers below map
                // each failure to resource texts and log it.
                errorTitle = exception.Title;
                errorDescription = exception.Message;
            }
            catch (ArgumentNullException exception)
            {
                errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingArgumentExceptionError");
                errorDescription = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingArgumentExceptionError");
                ErrorUtil.LogError(exception);
            }
            catch (ArgumentException exception)
            {
                errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingArgumentExceptionError");
                errorDescription = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingArgumentExceptionError");
                ErrorUtil.LogError(exception);
            }
            catch (DirectoryNotFoundException exception)
            {
                errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingDirectoryNotFoundExceptionError");
                errorDescription = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingDirectoryNotFoundExceptionError");
                ErrorUtil.LogError(exception);
            }
            catch (FileNotFoundException exception)
            {
                errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingFileNotFoundExceptionError");
                errorDescription = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingFileNotFoundExceptionError");
                ErrorUtil.LogError(exception);
            }
            catch (IOException exception)
            {
                errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingIOExceptionError");
                errorDescription = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingIOExceptionError");
                ErrorUtil.LogError(exception);
            }
            catch (UnauthorizedAccessException exception)
            {
                errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingIOExceptionError");
                errorDescription = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingIOExceptionError");
                ErrorUtil.LogError(exception);
            }
            catch (SecurityException exception)
            {
                errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingSecurityExceptionError");
                errorDescription = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingSecurityExceptionError");
                ErrorUtil.LogError(exception);
            }
            catch (XmlException exception)
            {
                errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingXmlExceptionError");
                errorDescription = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingXmlExceptionError");
                ErrorUtil.LogError(exception);
            }
            catch (OutOfMemoryException exception)
            {
                errorTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisLoadingOutOfMemoryExceptionError");
                errorDescription = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLoadingOutOfMemoryExceptionError");
                ErrorUtil.LogError(exception);
            }
            finally
            {
                GapAnalysisReaderUtil.ClearGapAnalysisLoading_ErrorBindings();
                _view.HideLoadingIcon();

                // A failed load shows the collected error and drops the entry from the recent list
                // so it is not offered again.
                if (!loaded)
                {
                    _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, errorTitle, errorDescription));
                    RemoveRecentFile(DocumentPackageType.GapAnalysis, gapAnalysisFile);
                }

                // Initialization
                if (_view.GapAnalysisData == null)
                {
                    // Guarantees a model with an empty filter even after a failed read, so the
                    // code after this block always has a model to work with.
                    _view.GapAnalysisData = new GapAnalysisModel
                    {
                        GapAnalysisFilter = new GapAnalysisFilterModel()
                    };
                }
            }

            // Log-based analyses store messages by reference and must reload them: handlers are
            // removed before being added so repeated loads attach each only once, and the
            // loading-progress handler starts reverse engineering when loading ends.
            if (_view.GapAnalysisData.SelectionType == LogReferenceSelectionType.LibrarySpecificationAndLogFile)
            {
                _view.GapAnalysisData.Loading_Progress -= LogReferenceSelection_Loading_Progress;
                _view.GapAnalysisData.Loading_Error -= LogReferenceSelection_Loading_Error;
                _view.GapAnalysisData.Loading_Progress += LogReferenceSelection_Loading_Progress;
                _view.GapAnalysisData.Loading_Error += LogReferenceSelection_Loading_Error;

                _view.GapAnalysisData.StartLoading();
            }
            else
            {
                LoadingFinished();
            }
            
            // The load result is returned after the loading or finishing step has already been
            // started.
            return loaded;
        }

        /// <summary>
        /// Updates the message loading status.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="messageProgress">The message progress.</param>
        private void UpdateMessageLoadingStatus(LoadingProgressEventArgs progress, string messageProgress)
        {
            // Loader events may arrive on another thread; in that case the call is re-queued on
            // the UI thread with the same arguments.
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateUpdateMessageLoadingStatus(UpdateMessageLoadingStatus), new object[]
                                                                                                                 {
                                                                                                                     progress,
                                                                                                                     messageProgress
                                                                                                                 });
            }
            else
            {
                try
                {
                    if (progress != null)
                    {
                        // With a total of 10: index 0 or 1 shows the bar, index 5 updates it, and
                        // index 10 updates it and hides it.
                        if (progress.IndexCurrentElement <= 1 && !progress.Finished)
                        {
                            _view.ShowProgressIcon(messageProgress, progress.TotalElement);
                        }
                        else if (progress.IndexCurrentElement < progress.TotalElement)
                        {
                            _view.UpdateProgressIcon(messageProgress, progress.IndexCurrentElement,
                                                     progress.TotalElement);
                        }
                        else
                        {
                            _view.UpdateProgressIcon(messageProgress, progress.IndexCurrentElement,
                                                     progress.TotalElement);
                            _view.HideProgressIcon();
                        }

                        // Also hides the bar on a Finished event whose index is below the total,
                        // for example a cancelled load.
                        if (progress.Finished || progress.IndexCurrentElement == progress.TotalElement)
                        {
                            _view.HideProgressIcon();
                        }
                    }
                }
                catch (Exception exception)
                {
                    ManageException(exception);
                }
            }
        }

        /// <summary>
        /// Notices the loading finished.
        /// </summary>
        private void LoadingFinished()
        {
            // May be called from engine or loader threads, so it re-enters itself on the UI
            // thread.
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateLoadingFinished(LoadingFinished), new object[] { });
            }
            else
            {
                // The reverse engineering dialog is closed first, on every path, even when the
                // comparison cannot continue.
                CloseReverseEngineeringProgress();

                try
                {
                    if (_gapAnalysisResultControlPresenter != null)
                    {
                        _gapAnalysisResultControlPresenter.CloseLogFilterSelection();
                    }
                    // The result step needs both definitions; without either one the view stays
                    // where it is.
                    if (_view.GapAnalysisData.ReferenceSpecificationDefinition != null &&
                        _view.GapAnalysisData.QuerySpecificationDefinition != null)
                    {
                        // A warning is shown when the two specifications use different custom
                        // template IDs, but the comparison still proceeds.
                        if (_view.GapAnalysisData.ReferenceSpecificationDefinition.CustomTemplateId !=
                            _view.GapAnalysisData.QuerySpecificationDefinition.CustomTemplateId)
                        {
                            var title = ResourceUtil.GetResource(_resourceManager,
                                "ttlGapAnalysisExtraContentDifferent");
                            var description = ResourceUtil.GetResource(
                                _resourceManager, "lblGapAnalysisExtraContentDifferent");
                            _view.ShowWarning(new WarningMessage(title, description));
                        }
                        ManageSteps(GapAnalysisStep.Finished);
                    }
                }
                catch (Exception exception)
                {
                    ManageException(exception);
                }
            }
        }

        /// <summary>
        /// Sets the progress.
        /// </summary>
        /// <param name="progress">The progress.</param>
        private void SetProgress(string progress)
        {
            // Failures while showing the progress title are swallowed by the empty catch.
            try
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateSetProgress(SetProgress), new object[] { progress });
                }
                else
                {
                    _view.Progress = progress;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Show error to user
        /// </summary>
        /// <param name="errorType">The error type.</param>
        /// <param name="exception">The exception.</param>
        private void ShowError(ErrorType errorType, Exception exception)
        {
            // Routes exceptions from background events to ManageException on the UI thread.
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateShowError(ShowError), new object[] { errorType, exception });
            }
            else
            {
                ManageException(errorType, exception);
            }
        }

        /// <summary>
        /// Shows the reverse engineering progress.
        /// </summary>
        private void ShowReverseEngineeringProgress()
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateShowReverseEngineeringProgress(ShowReverseEngineeringProgress), new object[] { });
            }
            else
            {
                // A new progress presenter is created for each run; its Cancel handler stops the
                // run and returns to comparison selection.
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisReverseEngineerProgressDialogTitle");
                _reverseEngineeringProgressControlPresenter = _view.ShowReverseEngineeringProgress(title);
                _reverseEngineeringProgressControlPresenter.Cancel_Clicked += ReverseEngineeringProgressPresenter_Cancel_Clicked;
            }
        }

        /// <summary>
        /// Closes the reverse engineering progress.
        /// </summary>
        private void CloseReverseEngineeringProgress()
        {
            // Closes the progress dialog through the view, on the UI thread.
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new DelegateCloseReverseEngineeringProgress(CloseReverseEngineeringProgress), new object[] { });
            }
            else
            {
                _view.CloseReverseEngineeringProgress();
            }
        }

        /// <summary>
        /// Sets the gap analysis change status.
        /// </summary>
        /// <param name="isChanged">if set to <c>true</c> [is changed].</param>
        private void SetGapAnalysisChangeStatus(bool isChanged)
        {
            // Does nothing until a view is registered; this is why setting CurrentGapAnalysisFile
            // in the constructor has no visible effect.
            if (IsViewRegistered)
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateSetGapAnalysisChangeStatus(SetGapAnalysisChangeStatus),
                                       new object[]
                                           {
                                               isChanged
                                           });
                }
                else
                {
                    try
                    {
                        // IsSaved is the opposite of the changed flag; ConfirmClose and Save All
                        // read it to decide whether the gap analysis must be written.
                        _view.GapAnalysisData.IsSaved = !isChanged;
                        _view.UpdateChangeStatus(isChanged);
                    }
                    catch (Exception exception)
                    {
                        ManageException(ErrorType.Unknown, exception);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the profile file name header.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        private void SetGapAnalysisFileNameHeader(string fileName)
        {
            // Like the change status, the header is updated only with a registered view and always
            // on the UI thread.
            if (IsViewRegistered)
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateSetGapAnalysisFileNameHeader(SetGapAnalysisFileNameHeader),
                                       new object[]
                                           {
                                               fileName
                                           });
                }
                else
                {
                    try
                    {
                        _view.UpdateFileNameHeader(fileName);
                    }
                    catch (Exception exception)
                    {
                        ManageException(ErrorType.Unknown, exception);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the specifications.
        /// </summary>
        /// <param name="side">The side.</param>
        private bool SaveSpecifications(GapAnalysisSide? side)
        {
            // A null side means both; Left is the reference specification and Right the query; the
            // query is saved only after the reference succeeded.
            var result = true;
            // Save the reference specification if required
            if (!side.HasValue || (side.HasValue && side.Value == GapAnalysisSide.Left))
            {
                if (IsLibraryDocumentDirty(_view.GapAnalysisData.ReferenceLibraryDocument))
                {
                    result = SaveSpecificationDefinition(_view.GapAnalysisData.ReferenceLibraryDocument,
                                                         _view.GapAnalysisData.ReferenceSpecificationDefinition);
                }
            }

            // Save the query specification if required
            if (result)
            {
                // A missing query library document means the query side came from logs.
                if (_view.GapAnalysisData.QueryLibraryDocument == null)
                {
                    // Save the reverse engineered specification if required
                    if (!side.HasValue || (side.HasValue && side.Value == GapAnalysisSide.Right))
                    {
                        // A generated specification never saved before needs the user's consent:
                        // declining the question or the dialog leaves result false, so
                        // ConfirmClose then keeps the window open.
                        if (_view.GapAnalysisData.ReverseEngineeredLibraryDocument == null)
                        {
                            result = false;
                            try
                            {
                                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysis_SaveReverseEngineeredSpecificationQuestion");
                                var question = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysis_SaveReverseEngineeredSpecificationQuestion");
                                if (_view.ShowQuestion(new QuestionMessage(title, question, MessageBoxButton.YesNo)) == DialogResult.Yes)
                                {
                                    title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysis_SaveReverseEngineeredSpecification");
                                    // Proposes the right-hand specification name plus the profile
                                    // extension; for example name X with extension E gives X.E.
                                    var specificationName = string.Format("{0}.{1}", _view.GapAnalysisData.RightSpecificationName, DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.Hl7Profile));
                                    var saveDialogResult = _view.ShowLibrarySaveDialog(title, DocumentPackageType.Hl7Profile, specificationName);
                                    if (saveDialogResult != null && !string.IsNullOrEmpty(saveDialogResult.LocalFullName))
                                    {
                                        _view.ShowSavingIcon();

                                        // The definition is always exported to the chosen local
                                        // path; only a library choice also imports it and records
                                        // the library document, so later saves go through
                                        // SaveSpecificationDefinition.
                                        DocumentLibraryHL7Util.ExportDocumentToLocalFolder(
                                            _view.GapAnalysisData.QuerySpecificationDefinition,
                                            saveDialogResult.LocalFullName);
                                        if (saveDialogResult.UseLibrary)
                                        {
                                            _view.GapAnalysisData.ReverseEngineeredLibraryDocument =
                                                DocumentLibraryHL7Util.Instance.ImportOrReplaceDocument(
                                                    saveDialogResult.SaveEntry);
                                        }
                                        result = true;

                                        _view.HideSavingIcon();
                                    }
                                }
                            }
                            catch (GenericException exception)
                            {
                                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, exception.Title, exception.Message));
                            }
                        }
                        else if (IsLibraryDocumentDirty(_view.GapAnalysisData.ReverseEngineeredLibraryDocument))
                        {
                            result = SaveSpecificationDefinition(_view.GapAnalysisData.ReverseEngineeredLibraryDocument,
                                                                 _view.GapAnalysisData.QuerySpecificationDefinition);
                        }
                    }
                }
                else
                {
                    // Save the query specification if required
                    if (!side.HasValue || (side.HasValue && side.Value == GapAnalysisSide.Right))
                    {
                        // A query taken from the library is saved only when dirty, like the
                        // reference side.
                        if (IsLibraryDocumentDirty(_view.GapAnalysisData.QueryLibraryDocument))
                        {
                            result = SaveSpecificationDefinition(_view.GapAnalysisData.QueryLibraryDocument,
                                                                 _view.GapAnalysisData.QuerySpecificationDefinition);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Saves the specification definition.
        /// </summary>
        /// <param name="libraryDocument">The library document.</param>
        /// <param name="specificationDefinition">The specification definition.</param>
        private bool SaveSpecificationDefinition(LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition)
        {
            // Returns whether the library accepted the save; a copy of the definition is stored so
            // later edits do not change the saved object.
            var response = false;
            try
            {
                _view.ShowLoadingIcon();
                var library = Adapter.Instance.GetLibrary();
                _view.HideLoadingIcon();
                var title = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSaveSpecificationDefinition"), libraryDocument.Name);
                _view.ShowWaitIcon(title);

                var copy = new SpecificationDefinition(specificationDefinition);
                response = DocumentLibraryHL7Util.SaveSpecificationDefinition(library, libraryDocument, copy);
                // On success the host receives a copy of the library document, and the result
                // control refreshes its specification status.
                if (response)
                {
                    var libraryDocumentCopy = new LibraryDocument(libraryDocument, true);
                    OnUpdateSpecification_Required(this, new UpdateSpecificationEventArgs(libraryDocumentCopy));
                    _gapAnalysisResultControlPresenter.UpdateSpecificationStatus();
                }
                _view.HideWaitIcon();
            }
            catch (GenericException exception)
            {
                // Library errors are shown with their own title; response stays false.
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, exception.Title, exception.Message));
            }
            return response;
        }

        /// <summary>
        /// Saves the profile.
        /// </summary>
        private bool SaveGapAnalysis()
        {
            // Falls back to Save As when no file is set, or when the library document exists and
            // is read-only or locked by someone else.
            if (CurrentGapAnalysisFile == null || (CurrentGapAnalysisFile.LibraryExists &&
                CurrentGapAnalysisFile.LibraryFile.Exists &&
                LibraryDocumentUtil.IsReadOnlyOrLockedByOther(
                    CurrentGapAnalysisFile.LibraryFile.LibraryDocument)))
            {
                return SaveAs();
            }

            return SaveGapAnalysis(CurrentGapAnalysisFile);
        }

        /// <summary>
        /// Saves the as.
        /// </summary>
        private bool SaveAs()
        {
            // The default folder is DefaultFolder, otherwise the current file's library folder,
            // otherwise none.
            var title = ResourceUtil.GetResource(_resourceManager,
                                 "ttlSaveGapAnalysisDialog");
            // Previous selected gap analysis directory
            var defaultLibraryFolder = DefaultFolder ?? (_gapAnalysisFile != null && _gapAnalysisFile.LibraryExists
                                                ? _gapAnalysisFile.LibraryFile.LibraryFolder
                                                : null);
            var openSaveLibraryItem = new OpenSaveLibraryItemModel
            {
                Title = title,
                Filter = DocumentPackageType.GapAnalysis,
                FileName = DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.GapAnalysis),
                SelectedLibraryFolder = defaultLibraryFolder
            };

            var saveDialogResult = _view.ShowSaveDialog(openSaveLibraryItem);
            if (saveDialogResult != null)
            {
                // The chosen entry becomes the current file, and the library document link is
                // cleared so locking treats it as a new file until the library import sets it
                // again.
                CurrentGapAnalysisFile = saveDialogResult.SaveEntry;
                _view.GapAnalysisData.GapAnalysisDocument = null;
                return SaveGapAnalysis(CurrentGapAnalysisFile);
            }

            return false;
        }

        /// <summary>
        /// Saves the profile.
        /// </summary>
        /// <param name="gapAnalysisFile">The profile file.</param>
        private bool SaveGapAnalysis(OpenSaveEntry gapAnalysisFile)
        {
            var response = false;
            try
            {
                // Entries without a local path are not written and return false.
                if (gapAnalysisFile != null && !string.IsNullOrEmpty(gapAnalysisFile.LocalFullName))
                {
                    // A document locked by someone else is never written; the warning names the
                    // lock owner and the result stays false.
                    if (gapAnalysisFile.LibraryExists && gapAnalysisFile.LibraryFile.Exists && LibraryDocumentUtil.IsLockedByOther(gapAnalysisFile.LibraryFile.LibraryDocument))
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisDocumentLockedWarning");
                        var description = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisDocumentLockedWarning"),
                            gapAnalysisFile.LibraryFile.LibraryDocument.LockOwner);
                        _view.ShowWarning(new WarningMessage(title, description));
                    }
                    else if (TryLockGapAnalysisDocument())
                    {
                        _view.ShowSavingIcon();
                        response = SaveGapAnalysis(gapAnalysisFile.LocalFullName);
                        if (response)
                        {
                            AddRecentFile(DocumentPackageType.GapAnalysis, gapAnalysisFile);
                            SetGapAnalysisFileNameHeader(gapAnalysisFile.DisplayName);
                            // A library target is imported or replaced after the local write, and
                            // the returned document becomes the model's document link.
                            if (gapAnalysisFile.UseLibrary)
                            {
                                object document;
                                _view.GapAnalysisData.GapAnalysisDocument =
                                    DocumentLibraryUtil.Instance.ImportOrReplaceDocument(gapAnalysisFile,
                                                                                         out document);
                                OnUpdateDocumentPackage_Required(this,
                                                                 new UpdateDocumentPackageEventArgs(
                                                                     _view.GapAnalysisData.GapAnalysisDocument,
                                                                     document as DocumentPackage));
                            }
                        }

                        // Save stays enabled for local files, or for library files that exist and
                        // are not read-only.
                        _view.SaveGapAnalysisEnabled = !CurrentGapAnalysisFile.UseLibrary ||
                                             (CurrentGapAnalysisFile.LibraryFile.Exists &&
                                              !CurrentGapAnalysisFile.LibraryFile.
                                                   LibraryDocument.IsReadOnly);
                        _view.HideSavingIcon();
                    }
                }
            }
            catch (GenericException exception)
            {
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, exception.Title, exception.Message));
            }
            return response;
        }

        /// <summary>
        /// Saves the profile.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private bool SaveGapAnalysis(string filePath)
        {
            var response = false;
            try
            {
                // The target's folder is created when missing, so a new library path can be
                // written.
                var projectDirectory = new FileInfo(filePath).DirectoryName;
                if (!Directory.Exists(projectDirectory))
                {
                    Directory.CreateDirectory(projectDirectory);
                }

                // Visible columns are first taken from the result grids into the model so the file
                // stores the current layout; this needs the result presenter to exist.
                var reportColumnSelection = _gapAnalysisResultControlPresenter.GetReportColumnSelection();
                _view.GapAnalysisData.TriggerEventVisibleColumns = reportColumnSelection.TriggerEventColumns;
                _view.GapAnalysisData.SegmentVisibleColumns = reportColumnSelection.SegmentColumns;
                _view.GapAnalysisData.FieldVisibleColumns = reportColumnSelection.FieldColumns;
                _view.GapAnalysisData.TableVisibleColumns = reportColumnSelection.TableColumns;

                // FileMode.Create truncates an existing file; CloseOutput means disposing the
                // writer also closes the stream.
                var projectStream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
                var writerSettings = new XmlWriterSettings
                {
                    CloseOutput = true,
                    Encoding = Encoding.UTF8,
                    Indent = true
                };

                using (var writer = XmlWriter.Create(projectStream, writerSettings))
                {
                    _view.GapAnalysisData.WriteXml(writer);
                    // Success is recorded only after WriteXml returns inside the using block.
                    response = true;
                }
            }
            catch (ArgumentNullException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingArgumentExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingArgumentExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingArgumentExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingArgumentExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }
            catch (ArgumentException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingArgumentExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingArgumentExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }
            catch (DirectoryNotFoundException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingDirectoryNotFoundExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingDirectoryNotFoundExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }
            catch (FileNotFoundException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingFileNotFoundExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingFileNotFoundExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }
            catch (PathTooLongException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingPathTooLongExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingPathTooLongExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }
            catch (UnauthorizedAccessException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingIOExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingIOExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }
            catch (IOException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingIOExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingIOExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }
            catch (SecurityException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingSecurityExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingSecurityExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }
            catch (OutOfMemoryException exception)
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisSavingOutOfMemoryExceptionError");
                var description = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisSavingOutOfMemoryExceptionError");
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, title, description));
                ErrorUtil.LogError(exception);
            }

            // Success marks the analysis saved; any handled failure marks it changed, so the user
            // is asked again on close.
            SetGapAnalysisChangeStatus(!response);

            return response;
        }

        /// <summary>
        /// Closes the configure filter element.
        /// </summary>
        /// <param name="configureFilterElementPresenter">The configure filter element presenter.</param>
        private void CloseConfigureFilterElement(ConfigureFilterElementPresenter configureFilterElementPresenter)
        {
            // Removes this presenter's Ok and Cancel handlers before closing, so a reopened dialog
            // gets one fresh pair.
            if (configureFilterElementPresenter != null)
            {
                configureFilterElementPresenter.Cancel_Clicked -= ConfigureFilterElementPresenter_Cancel_Clicked;
                configureFilterElementPresenter.Ok_Clicked -= ConfigureFilterElementPresenter_Ok_Clicked;
            }

            _view.CloseConfigureFilterElementDialog();
        }

        /// <summary>
        /// Closes the configure gap settings.
        /// </summary>
        /// <param name="configureGapSettingsPresenter">The configure gap settings presenter.</param>
        private void CloseConfigureGapSettings(ConfigureGapSettingsPresenter configureGapSettingsPresenter)
        {
            // Detaches the gap settings dialog's handlers and closes it; a null presenter still
            // closes the dialog.
            if (configureGapSettingsPresenter != null)
            {
                configureGapSettingsPresenter.Cancel_Clicked -= ConfigureGapSettingsPresenter_Cancel_Clicked;
                configureGapSettingsPresenter.Ok_Clicked -= ConfigureGapSettingsPresenter_Ok_Clicked;
            }

            _view.CloseConfigureGapSettingsDialog();
        }

        /// <summary>
        /// Closes the sending application.
        /// </summary>
        /// <param name="sendingSystemSpecificationPresenter">The sending application presenter.</param>
        private void CloseSendingSystemSpecification(SendingSystemSpecificationPresenter sendingSystemSpecificationPresenter)
        {
            // Detaches and closes the sending system dialog and hides any tip that was shown with
            // it.
            if (sendingSystemSpecificationPresenter != null)
            {
                sendingSystemSpecificationPresenter.Cancel_Clicked -= SendingApplicationPresenter_Cancel_Clicked;
                sendingSystemSpecificationPresenter.Ok_Clicked -= SendingApplicationPresenter_Ok_Clicked;
            }

            _view.CloseSendingSystemSpecificationDialog();
            _view.HideInformationBox();
        }

        /// <summary>
        /// Closes the profile.
        /// </summary>
        private void CloseGapAnalysis()
        {
            // Collects the documents whose locks this presenter should release before closing.
            var documents = new List<LibraryDocument>();

            if (_view.GapAnalysisData.GapAnalysisDocument != null)
            {
                // The gap analysis document is released when locked by this user, or, without a
                // server, when it is dirty.
                if (LibraryDocumentUtil.IsLockedByMe(_view.GapAnalysisData.GapAnalysisDocument) ||
                    (!Adapter.Instance.UseServer && _view.GapAnalysisData.GapAnalysisDocument.IsDirty))
                {
                    documents.Add(_view.GapAnalysisData.GapAnalysisDocument);
                }
            }

            // Specifications are released only when this user holds their lock.
            if (_view.GapAnalysisData.ReferenceLibraryDocument != null && LibraryDocumentUtil.IsLockedByMe(_view.GapAnalysisData.ReferenceLibraryDocument))
            {
                documents.Add(_view.GapAnalysisData.ReferenceLibraryDocument);
            }

            if (_view.GapAnalysisData.QueryLibraryDocument != null && LibraryDocumentUtil.IsLockedByMe(_view.GapAnalysisData.QueryLibraryDocument))
            {
                documents.Add(_view.GapAnalysisData.QueryLibraryDocument);
            }

            // Locks are released before the view closes and Closed is raised.
            UnlockLibraryEntry(documents);

            _view.CloseGapAnalysis();
            OnClosed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns whether saving may proceed; documents outside the library need no lock.
        /// </summary>
        private bool TryLockGapAnalysisDocument()
        {
            if (_view.GapAnalysisData.GapAnalysisDocument == null)
            {
                // Document isn't in library: so no lock.
                return true;
            }

            if (LibraryDocumentUtil.IsReadOnlyOrLockedByOther(_view.GapAnalysisData.GapAnalysisDocument))
            {
                return false; // Document isn't accessible: no lock.
            }

            // No server call is needed when this user already holds the lock, or when, without a
            // server, the document is dirty.
            if (LibraryDocumentUtil.IsLockedByMe(_view.GapAnalysisData.GapAnalysisDocument) ||
                (!Adapter.Instance.UseServer && _view.GapAnalysisData.GapAnalysisDocument.IsDirty))
            {
                return true; // Document already lock by me or in dirty state (not from server).
            }

            // Lock document
            var responseSuccess = false;
            try
            {
                // Show wait icon
                var saveWaitingMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblTryLockDocumentWaitIconLockDocument");
                _view.ShowWaitIcon(saveWaitingMessage);

                var alreadyLocked = false;
                var libraryDocument = _view.GapAnalysisData.GapAnalysisDocument;
                // Try lock document
                responseSuccess = DocumentLibraryUtil.TryLockDocument(ref libraryDocument, ref alreadyLocked);
                if (responseSuccess)
                {
                    OnUpdateLibraryDocumentStatus_Required(this,
                                                           new UpdateLibraryDocumentStatusEventArgs(libraryDocument,
                                                                                                    alreadyLocked));
                }

                _view.HideWaitIcon();

                // When alreadyLocked is reported, the user is warned and the library copy is
                // exported to the temp folder and reloaded, so the save that follows writes the
                // reloaded model.
                if (alreadyLocked)
                {
                    var lastContributor = !string.IsNullOrEmpty(libraryDocument.LastContributor) ?
                        libraryDocument.LastContributor : ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLastContributorDefaultValue");
                    var reloadTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisReloadDocumentWarning");
                    var reloadQuestion = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisReloadDocumentWarning"), lastContributor);
                    _view.ShowWarning(new WarningMessage(reloadTitle, reloadQuestion));

                    _view.ShowLoadingIcon();
                    var openEntry = DocumentLibraryUtil.Instance.ExportDocumentToLocalFolder(_view.GapAnalysisData.GapAnalysisDocument, LibraryUtil.TempPath);
                    LoadGapAnalysis(openEntry);
                    _view.HideLoadingIcon();
                }
            }
            catch (GenericException exception)
            {
                _view.HideWaitIcon();
                responseSuccess = false;

                // A server "already locked" error names the owner, or a default label; other
                // library errors are shown as they are, and the result is false.
                var serverException = exception.InnerException as ServerAdapterException;
                if (serverException != null && serverException.ErrorType == ServerExceptionType.DocumentAlreadyLockedError)
                {
                    var owner = !string.IsNullOrEmpty(_view.GapAnalysisData.GapAnalysisDocument.LockOwner) ?
                        _view.GapAnalysisData.GapAnalysisDocument.LockOwner : ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisLastContributorDefaultValue");
                    var lockFailedTitle = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisDocumentLockedWarning");
                    var lockFailedDescription = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisDocumentLockedWarning"), owner);
                    _view.ShowWarning(new WarningMessage(lockFailedTitle, lockFailedDescription));
                }
                else
                {
                    _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, exception.Title, exception.Message));
                }
            }

            // The save command is refreshed from the document's latest read-only and lock state.
            _view.SaveGapAnalysisEnabled = !LibraryDocumentUtil.IsReadOnlyOrLockedByOther(_view.GapAnalysisData.GapAnalysisDocument);
            return responseSuccess;
        }

        /// <summary>
        /// Unlocks the library entry.
        /// </summary>
        /// <param name="libraryDocuments">The library entries.</param>
        private void UnlockLibraryEntry(List<LibraryDocument> libraryDocuments)
        {
            // Unlocks all given documents in one call, then reports each as unlocked; an empty
            // list raises no events.
            try
            {
                _view.ShowLoadingIcon();
                DocumentLibraryUtil.UnlockDocuments(libraryDocuments);
                _view.HideLoadingIcon();

                foreach (var libraryDocument in libraryDocuments)
                {
                    OnUpdateLibraryDocumentStatus_Required(this,
                                                           new UpdateLibraryDocumentStatusEventArgs(libraryDocument,
                                                                                                    false));
                }
            }
            catch (GenericException exception)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.ExpectedException, exception.Title, exception.Message));
            }
        }

        /// <summary>
        /// Adds the recent file.
        /// </summary>
        /// <param name="documentType">Type of the document.</param>
        /// <param name="openEntry">The open entry.</param>
        private void AddRecentFile(DocumentPackageType documentType, OpenSaveEntry openEntry)
        {
            // A failure to update the recent list is only a warning, so the load or save that
            // called this still counts as done.
            try
            {
                RecentlyOpenedFiles.AddRecentFile(documentType, openEntry, Adapter.Instance.CurrentLibraryPath);
            }
            catch (GenericException exception)
            {
                _view.ShowWarning(new WarningMessage(exception.Title, exception.Message));
            }
        }

        /// <summary>
        /// Removes the recent file.
        /// </summary>
        /// <param name="documentPackageType">Type of the document package.</param>
        /// <param name="openSaveEntry">The open save entry.</param>
        private static void RemoveRecentFile(DocumentPackageType documentPackageType, OpenSaveEntry openSaveEntry)
        {
            // Removes by display name; a null entry or an empty name is ignored.
            if (openSaveEntry != null && !string.IsNullOrEmpty(openSaveEntry.DisplayFullName))
            {
                RemoveRecentFile(documentPackageType, openSaveEntry.DisplayFullName);
            }
        }
        
        /// <summary>
        /// Shows the information box.
        /// </summary>
        /// <param name="toolTipType">Type of the tool tip.</param>
        /// <param name="stringParts">The string parts.</param>
        private void ShowInformationBox(ToolTipType toolTipType, params StringPart[] stringParts)
        {
            // A new box opens only when no box is tracked or the tracked one is of another type,
            // so repeating the same tip does not reopen it.
            if (_informationBoxPresenter == null || !_informationBoxPresenter.ToolTipType.HasValue ||
                _informationBoxPresenter.ToolTipType.Value != toolTipType)
            {
                _informationBoxPresenter = _view.ShowInformationBox(toolTipType, stringParts);
            }
        }

        /// <summary>
        /// Processes the gap analysis comparison.
        /// </summary>
        /// <param name="selectedGapAnalysisFilters">The selected gap analysis filters.</param>
        private void ProcessGapAnalysisComparison(string selectedGapAnalysisFilters)
        {
            // Applies a filter set given by name, a predefined type name or a file path, then
            // continues the comparison; an empty name skips applying filters but still continues.
            var error = false;
            if (!string.IsNullOrEmpty(selectedGapAnalysisFilters))
            {
                // Predefined names are recognised by Enum.IsDefined; the parse falls back to
                // Bidirectional.
                if (Enum.IsDefined(typeof(GapAnalysisFiltersType), selectedGapAnalysisFilters))
                {
                    var gapAnalysisFilters = GapAnalysisFilters.CreateInstanceForType(EnumUtil.TryParse(selectedGapAnalysisFilters, GapAnalysisFiltersType.Bidirectional));
                    if (gapAnalysisFilters != null)
                    {
                        _view.GapAnalysisData.ApplyGapAnalysisFilters(gapAnalysisFilters);
                    }
                }
                else
                {
                    // Any other value is treated as a path to a filter file and resolved like a
                    // recent file.
                    var openEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(selectedGapAnalysisFilters, true);
                    if (openEntry != null)
                    {
                        try
                        {
                            // The version question handler is attached only during the read and
                            // removed in finally.
                            GapAnalysisFiltersUtil.UnknownVersionReading += GapAnalysisFiltersUtil_UnknownVersionReading;
                            var gapAnalysisFilters = GapAnalysisFiltersUtil.LoadGapAnalysisFilters(openEntry.LocalFullName);
                            if (gapAnalysisFilters != null)
                            {
                                _view.GapAnalysisData.ApplyGapAnalysisFilters(gapAnalysisFilters);
                                AddRecentFile(DocumentPackageType.ExportOfGapAnalysisFilters, openEntry);
                            }
                            else
                            {
                                // An unreadable or missing file is reported, removed from the
                                // recent list and marks the attempt as failed, which stops the
                                // comparison.
                                ManageGapAnalysisFilterOpenFileProblem(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisFilterInvalidFile"), openEntry.LocalFullName);
                                error = true;
                            }
                        }
                        finally
                        {
                            GapAnalysisFiltersUtil.UnknownVersionReading -= GapAnalysisFiltersUtil_UnknownVersionReading;
                        }
                    }
                    else
                    {
                        ManageGapAnalysisFilterOpenFileProblem(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisFilterNotFound"), selectedGapAnalysisFilters);
                        error = true;
                    }
                }
            }
            
            if (!error)
            {
                // Log-based analyses restart message loading with their handlers attached only
                // once; specification comparisons go straight to LoadingFinished.
                if (_view.GapAnalysisData.SelectionType == LogReferenceSelectionType.LibrarySpecificationAndLogFile)
                {
                    if (_view.GapAnalysisData != null)
                    {
                        _view.GapAnalysisData.Loading_Progress -= LogReferenceSelection_Loading_Progress;
                        _view.GapAnalysisData.Loading_Error -= LogReferenceSelection_Loading_Error;
                        _view.GapAnalysisData.Loading_Progress += LogReferenceSelection_Loading_Progress;
                        _view.GapAnalysisData.Loading_Error += LogReferenceSelection_Loading_Error;

                        _view.GapAnalysisData.StartLoading();
                    }
                }
                else
                {
                    LoadingFinished();
                }

                // Marked changed after the step has started, since applying filters altered the
                // model.
                SetGapAnalysisChangeStatus(true);
            }
        }

        /// <summary>
        /// Shows the gap anlaysis import presenter.
        /// </summary>
        private void ShowGapAnlaysisFiltersSelector()
        {
            // Shows the filter-set selector with both specification names without their
            // extensions.
            var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisFiltersSelector");
            var gapAnalysisFiltersSelectorPresenter = _view.ShowGapAnalysisFiltersSelector(title);
            var leftSpecificationName = Path.GetFileNameWithoutExtension(_view.GapAnalysisData.LeftSpecificationName);
            string rightSpecificationName;
            LogReferenceSelectionType logReferenceSelectionType;
            // A specification query shows its own name with LogFile as the passed type; a
            // log-based query shows a placeholder name with Library as the passed type.
            if (_view.GapAnalysisData.SelectionType == LogReferenceSelectionType.Specification)
            {
                rightSpecificationName = Path.GetFileNameWithoutExtension(_view.GapAnalysisData.RightSpecificationName);
                logReferenceSelectionType = LogReferenceSelectionType.LogFile;
            }
            else
            {
                rightSpecificationName = ResourceUtil.GetResource(_resourceManager, "namReverseEngineeringSpecificationFromHL7Logs");
                logReferenceSelectionType = LogReferenceSelectionType.Library;
            }
            gapAnalysisFiltersSelectorPresenter.DisplayData(leftSpecificationName, rightSpecificationName, logReferenceSelectionType);
            // The Closed handler removes itself, so each opening has exactly one subscription.
            gapAnalysisFiltersSelectorPresenter.Closed += gapAnalysisFiltersSelectorPresenter_Closed;
        }

        #endregion // Methods

        /// <summary>
        /// Defines a method that will allow to hide the reverse engineering progress dialog by the UI thread.
        /// </summary>
        protected delegate void DelegateCloseReverseEngineeringProgress();

        /// <summary>
        /// Defines a method that will allow to notice that the UI is fully populate by the UI thread.
        /// </summary>
        protected delegate void DelegateLoadingFinished();

        /// <summary>
        /// Defines a method that will allow to update the view change status by the UI thread.
        /// </summary>
        /// <param name="isChanged">if set to <c>true</c> [is changed].</param>
        protected delegate void DelegateSetGapAnalysisChangeStatus(bool isChanged);

        /// <summary>
        /// Defines a method that will allow to update the view profile filename by the UI thread.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        protected delegate void DelegateSetGapAnalysisFileNameHeader(string fileName);

        /// <summary>
        /// Defines a method that will allow to update the view progress by the UI thread.
        /// </summary>
        /// <param name="progress">The progress.</param>
        protected delegate void DelegateSetProgress(string progress);

        /// <summary>
        /// Defines a method that will allow to show an error message.
        /// </summary>
        /// <param name="errorType">Type of the error.</param>
        /// <param name="exception">The exception.</param>
        protected delegate void DelegateShowError(ErrorType errorType, Exception exception);
        
        /// <summary>
        /// Defines a method that will allow to show the reverse engineering progress dialog by the UI thread.
        /// </summary>
        protected delegate void DelegateShowReverseEngineeringProgress();

        /// <summary>
        /// Defines a method that will allow to update the view message loading status by the UI thread.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="messageProgress">The message progress.</param>
        protected delegate void DelegateUpdateMessageLoadingStatus(LoadingProgressEventArgs progress, string messageProgress);
    }
}
