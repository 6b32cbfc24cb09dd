/*
 * Runs a step-by-step wizard that builds an HL7 specification from message logs and saves it to a
 * local folder or to the document library. RegisterView starts the wizard at the log source page.
 * Each page is driven by a child presenter whose Next, Previous and Cancel events call ManageSteps
 * with the target step, the shared ReverseEngineeringModel and a flag that marks backward moves.
 * ManageSteps updates the header text, shows the page's control, and moves this presenter's
 * handlers from the old child presenter to the new one. The process page saves one specification
 * per selected sending/receiving application, reshowing itself for each one, then raises
 * ReverseEngineering_Completed and closes the view. Progress callbacks are passed to the view
 * through InvokeMethod whenever the view reports InvokeMethodRequired.
 */
using System;
using System.Linq;
using System.Resources;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Presenter for the reverse engineering wizard. It keeps one child presenter per kind of page,
    /// and each one is replaced every time its page is shown again.
    /// </summary>
    public class ReverseEngineeringPresenter : PresenterBase
    {
        #region Events

        /// <summary>
        /// Raised when the specification for the last application has been saved. It carries the
        /// OpenSaveEntry of that final saved document only.
        /// </summary>
        public event EventHandler<ObjectEventArgs> ReverseEngineering_Completed;

        #endregion

        #region Attributes

        /// <summary>
        /// Set only when RegisterView receives a non-null view. The event handlers below use it
        /// without a null check, so they rely on registration having happened.
        /// </summary>
        private IReverseEngineeringView _view = null;
        private ResourceManager _resourceManager = null;

        /// <summary>
        /// Model passed from page to page. Handlers take the model back from each child presenter's
        /// event args and forward it, so later steps work on whatever instance the page returned.
        /// </summary>
        private ReverseEngineeringModel _model = null;

        /// <summary>
        /// Shared by the log source page and the log messages page. Both pages use the same
        /// selector control in different selection modes.
        /// </summary>
        private LogReferenceSelectorControlPresenter _logReferenceSelector = null;
        private LogFilterSelectorControlPresenter _logFilterSelector = null;
        /// <summary>
        /// Process page presenter. It is recreated for every application in the save loop, and
        /// View_Form_Closed checks it to decide whether a running process must be stopped.
        /// </summary>
        private ReverseEngineeringProcessControlPresenter _reverseEngineeringProcess = null;
        private ReverseEngineeringSendingApplicationFilterControlPresenter _sendingAndReceivingApplicationFilterPresenter = null;
        /// <summary>
        /// Remembers the selection type chosen on the source page. The messages page overwrites
        /// model.SelectionType with Specification, and the distribution page restores this saved
        /// value.
        /// </summary>
        private LogReferenceSelectionType _sourceSelectionType = LogReferenceSelectionType.File;

        #endregion

        #region Public Methods

        /// <summary>
        /// The model may be null. StartProcess then creates an empty one.
        /// </summary>
        public ReverseEngineeringPresenter(ReverseEngineeringModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Calls the base registration first. It subscribes to the view and starts the wizard only
        /// for a non-null view, and passes any exception to ManageException instead of rethrowing
        /// it.
        /// </summary>
        public void RegisterView(IReverseEngineeringView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (view != null)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.HL7ReferenceSelector_LoadingCancel_Clicked += View_HL7ReferenceSelector_LoadingCancel_Clicked;
                    _view.Form_Closed += View_Form_Closed;

                    // StartProcess runs synchronously, so the first page is already showing when
                    // RegisterView returns.
                    StartProcess();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Detaches every handler this presenter may have attached and drops the child presenter
        /// references. The empty catch means an exception ends the teardown quietly at that point.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // Runs first, whether or not a view was ever registered.
                FileReaderProvider.ClearReaders();
                if (_view != null)
                {
                    _view.HL7ReferenceSelector_LoadingCancel_Clicked -= View_HL7ReferenceSelector_LoadingCancel_Clicked;
                    _view.Form_Closed -= View_Form_Closed;
                }

                if (_logReferenceSelector != null)
                {
                    // Removes both Next handlers because it is not known which page the selector
                    // last showed. Removing a delegate that was never added does nothing in C#.
                    _logReferenceSelector.Next_Clicked -= LogReferenceSelectorControlPresenter_File_Next_Clicked;
                    _logReferenceSelector.Previous_Clicked -= LogReferenceSelectorControlPresenter_SpecificationDefinition_Previous_Clicked;
                    _logReferenceSelector.Next_Clicked -= LogReferenceSelectorControlPresenter_SpecificationDefinition_Next_Clicked;
                    _logReferenceSelector.Cancel_Clicked -= LogReferenceSelectorControlPresenter_Cancel_Clicked;
                    _logReferenceSelector = null;
                }

                if (_logFilterSelector != null)
                {
                    _logFilterSelector.Previous_Clicked -= LogFilterSelectorControlPresenter_Previous_Clicked;
                    _logFilterSelector.Next_Clicked -= LogFilterSelectorControlPresenter_Next_Clicked;
                    _logFilterSelector.Cancel_Clicked -= LogFilterSelectorControlPresenter_Cancel_Clicked;
                    _logFilterSelector.Loading_Step -= LogFilterSelectorControlPresenter_Loading_Step;
                    // Of the child presenters, only the filter selector is told to unregister its
                    // own view here.
                    _logFilterSelector.UnregisterView(false);
                    _logFilterSelector = null;
                }

                if (_reverseEngineeringProcess != null)
                {
                    _reverseEngineeringProcess.Previous_Clicked -= ReverseEngineeringProcessControlPresenter_Previous_Clicked;
                    _reverseEngineeringProcess.Next_Clicked -= ReverseEngineeringProcessControlPresenter_Next_Clicked;
                    _reverseEngineeringProcess.Cancel_Clicked -= ReverseEngineeringProcessControlPresenter_Cancel_Clicked;
                    _reverseEngineeringProcess.ReverseEngineering_Step -= ReverseEngineeringProcessControlPresenter_ReverseEngineering_Step;
                    _reverseEngineeringProcess = null;
                }

                if (_sendingAndReceivingApplicationFilterPresenter != null)
                {
                    _sendingAndReceivingApplicationFilterPresenter.Cancel_Clicked -= SendingApplicationFilterPresenter_Cancel_Clicked;
                    _sendingAndReceivingApplicationFilterPresenter.Next_Clicked -= SendingApplicationFilterPresenter_Next_Clicked;
                    _sendingAndReceivingApplicationFilterPresenter.Previous_Clicked -= SendingApplicationFilterPresenter_Previous_Clicked;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only the filter selector loads log messages (it raises Loading_Step), so a cancel of
        /// loading from the view is passed on to it.
        /// </summary>
        private void View_HL7ReferenceSelector_LoadingCancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_logFilterSelector != null)
                {
                    _logFilterSelector.CancelLoading();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Runs only if the process page was shown at some point. It asks that page to stop and
        /// then releases the Context semaphore.
        /// </summary>
        private void View_Form_Closed(object sender, EventArgs e)
        {
            if (_reverseEngineeringProcess != null)
            {
                _reverseEngineeringProcess.RequestStop();
                Context.Instance.ReleaseSemaphore();
            }
        }

        /// <summary>
        /// Attached only while the selector is on the source page (File mode). It moves forward to
        /// choosing the log messages.
        /// </summary>
        private void LogReferenceSelectorControlPresenter_File_Next_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogReferenceSelection != null)
                {
                    ManageSteps(ReverseEngineeringStep.SelectLogMessages, e.LogReferenceSelection as ReverseEngineeringModel, false);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Previous on the messages page goes back to the source page, marked as a back step.
        /// </summary>
        private void LogReferenceSelectorControlPresenter_SpecificationDefinition_Previous_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogReferenceSelection != null)
                {
                    ManageSteps(ReverseEngineeringStep.SelectLogSource, e.LogReferenceSelection as ReverseEngineeringModel, true);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Next on the messages page moves on to the distribution/filter page.
        /// </summary>
        private void LogReferenceSelectorControlPresenter_SpecificationDefinition_Next_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogReferenceSelection != null)
                {
                    ManageSteps(ReverseEngineeringStep.SelectDistribution, e.LogReferenceSelection as ReverseEngineeringModel, false);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        private void LogReferenceSelectorControlPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseReverseEngineering();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Hides any loading indicator left by the filter page before returning to the messages
        /// page.
        /// </summary>
        private void LogFilterSelectorControlPresenter_Previous_Clicked(object sender, LogFilterSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogFilterSelection != null)
                {
                    _view.HideProgressIcon();
                    ManageSteps(ReverseEngineeringStep.SelectLogMessages, e.LogFilterSelection as ReverseEngineeringModel, true);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Next on the filter page moves toward application identification, which may skip itself
        /// when there is at most one application.
        /// </summary>
        private void LogFilterSelectorControlPresenter_Next_Clicked(object sender, LogFilterSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogFilterSelection != null)
                {
                    ReverseEngineeringModel logSelectedData = e.LogFilterSelection as ReverseEngineeringModel;
                    if (logSelectedData != null)
                    {
                        // Clears any earlier application selection and resets the loop index to 0.
                        // Every forward pass then starts the per-application save loop from the
                        // first application again.
                        logSelectedData.SelectedSendingAndReceivingApplications = null;
                        logSelectedData.CurrentSendingAndReceivingApplication = 0;
                    }

                    ManageSteps(ReverseEngineeringStep.ApplicationIdentification, logSelectedData, false);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        private void LogFilterSelectorControlPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseReverseEngineering();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        private void LogFilterSelectorControlPresenter_Loading_Step(object sender, LoadingProgressEventArgs e)
        {
            try
            {
                UpdateMessageLoadingStatus(e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Goes back with isBackStep set. If there are at most one application, ManageSteps jumps
        /// past the identification page straight to the filter page.
        /// </summary>
        private void ReverseEngineeringProcessControlPresenter_Previous_Clicked(object sender, ReverseEngineeringEventArgs e)
        {
            try
            {
                if (e != null && e.ReverseEngineering != null)
                {
                    ManageSteps(ReverseEngineeringStep.ApplicationIdentification, e.ReverseEngineering, true);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Saves the generated specification for the current application, then either shows the
        /// process page for the next application or finishes the wizard.
        /// </summary>
        private void ReverseEngineeringProcessControlPresenter_Next_Clicked(object sender, ReverseEngineeringEventArgs e)
        {
            try
            {
                if (e != null && e.ReverseEngineering != null && e.ReverseEngineering.GeneratedSpecificationDefinition != null)
                {
                    // Copies the user-entered description onto the generated specification before
                    // it is exported or stored.
                    e.ReverseEngineering.GeneratedSpecificationDefinition.Description = e.ReverseEngineering.SpecificationDescription;
                    _view.ShowSavingIcon();

                    OpenSaveEntry openSaveEntry = null;
                    if (e.ReverseEngineering.LocalFolder != null)
                    {
                        // Joins the folder path and the specification name with a backslash. For
                        // example, folder C:\Out and name Spec give C:\Out\Spec, and no extension
                        // is added here.
                        string name = $"{e.ReverseEngineering.LocalFolder.FullName}\\{e.ReverseEngineering.SpecificationName}";
                        openSaveEntry = new OpenSaveEntry(DocumentLibraryHL7Util.ExportDocumentToLocalFolder(e.ReverseEngineering.GeneratedSpecificationDefinition, name));
                    }
                    else
                    {
                        // When no local folder is set, the specification goes into the model's
                        // library folder under SpecificationName. The entry used for completion is
                        // then taken from the resulting library document.
                        LibraryDocument libraryDocument = DocumentLibraryHL7Util.AddSpecificationDefinitionToFolder(DocumentLibraryUtil.ReuseOrGetLibrary(), e.ReverseEngineering.LibraryFolder, e.ReverseEngineering.SpecificationName, e.ReverseEngineering.GeneratedSpecificationDefinition, true);
                        openSaveEntry = DocumentLibraryUtil.Instance.GetOpenSaveEntry(libraryDocument);
                    }

                    _view.HideSavingIcon();

                    // Moves to the next application. LocalFolder is cleared so the next save does
                    // not reuse this application's export folder unless it is set again.
                    e.ReverseEngineering.CurrentSendingAndReceivingApplication++;
                    e.ReverseEngineering.LocalFolder = null;

                    // Example with 3 selected applications: after the first save the index is 1,
                    // and 1 < 3, so the process page is shown again. After the third save the
                    // index is 3, so completion is raised. With no selection list, the wizard
                    // completes after one save.
                    if (e.ReverseEngineering.SelectedSendingAndReceivingApplications != null && e.ReverseEngineering.CurrentSendingAndReceivingApplication < e.ReverseEngineering.SelectedSendingAndReceivingApplications.Count)
                    {
                        ManageSteps(ReverseEngineeringStep.ReverseEngineeringProcess, e.ReverseEngineering, false);
                    }
                    else
                    {
                        // Only the entry saved last is reported to subscribers, and then the
                        // wizard closes.
                        OnReverseEngineering_Completed(this, new ObjectEventArgs(openSaveEntry));
                        _view.CloseReverseEngineering();
                    }
                }
            }
            catch (GenericException generic)
            {
                // A GenericException is shown to the user as a user error with its own title and
                // message, instead of going through generic exception handling.
                _view.ShowError(new ErrorMessage(ErrorType.User, generic.Title, generic.Message));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        private void ReverseEngineeringProcessControlPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseReverseEngineering();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Delegate used to call SetProgress again on the view's thread.
        /// </summary>
        protected delegate void DelegateSetProgress(string progress, string progressDescription);
        /// <summary>
        /// Updates the wizard header title and description. If the view needs an invoke, it
        /// re-enters itself through InvokeMethod; otherwise it sets the properties directly. Errors
        /// are swallowed.
        /// </summary>
        private void SetProgress(string progress, string progressDescription)
        {
            try
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateSetProgress(SetProgress), new object[] { progress, progressDescription });
                }
                else
                {
                    _view.Progress = progress;
                    _view.ProgressDescription = progressDescription;
                }
            }
            catch { }
        }

        /// <summary>
        /// Turns a progress event from the running process into the header text ("step X of Y") and
        /// the state of each row in the page's step list.
        /// </summary>
        private void ReverseEngineeringProcessControlPresenter_ReverseEngineering_Step(object sender, ReverseEngineeringProgressEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    bool displayProgress = false;
                    // Returns the 1-based header step number, and whether this step has a
                    // per-element row list to show.
                    int stepInt = GetStepIndex(e.Step, out displayProgress);

                    // Step names are pushed only at the first element (index 0 or 1), so the row
                    // list is built once per step and not on every event.
                    if (displayProgress && e.IndexCurrentElement <= 1 && e.StepNames != null && _reverseEngineeringProcess != null)
                    {
                        _reverseEngineeringProcess.SetProgress(e.StepNames);
                    }

                    string stepString = ReverseEngineeringStepUtil.GetTitle(e.Step);
                    string totalStepString = string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressHeaderStep"), stepInt);
                    // Total is 6 when message flows are collected and 5 otherwise. This matches
                    // Export being numbered 6 or 5 in GetStepIndex.
                    int total = _reverseEngineeringProcess.Data.CollectMessageFlows ? 6 : 5;
                    string totalString = string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressHeaderTotal"), total);
                    string titleStr = stepString;
                    // The display-name template is formatted with the application display name as
                    // argument {0}.
                    string descriptionStr = string.Format(ReverseEngineeringStepUtil.GetDisplayName(e.Step), ApplicationContext.Instance.ApplicationDisplayName);

                    // The header and title are refreshed only at the start of a step, just like
                    // the step names above.
                    if (e.IndexCurrentElement <= 1 && _reverseEngineeringProcess != null)
                    {
                        _reverseEngineeringProcess.SetProgress(displayProgress, totalStepString, totalString, titleStr);
                    }

                    string progressDescriptionDetail = null;
                    string progressPositionDetail = null;
                    string progressDescriptionDetailSub = null;
                    string progressPositionDetailSub = null;

                    // Builds the "i of n" position text as soon as either counter is non-zero. The
                    // description depends on the step: fixed texts for construction and flow
                    // collection, and an "analyzing" text with the element name for other steps
                    // whose current element is a non-empty string.
                    if (e.IndexCurrentElement > 0 || e.TotalElement > 0)
                    {
                        progressPositionDetail = string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressElementPosition"), e.IndexCurrentElement, e.TotalElement);

                        if (e.Step == ReverseEngineeringStep.SpecificationConstruction)
                        {
                            progressDescriptionDetail = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressElementInitializing");
                        }
                        else if (e.Step == ReverseEngineeringStep.CollectNodeMessageFlows)
                        {
                            progressDescriptionDetail = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressElementCollecting");
                        }
                        else if (!string.IsNullOrEmpty(e.CurrentElement as string))
                        {
                            progressDescriptionDetail = string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressElementAnalyzing"), e.CurrentElement);
                        }
                    }

                    // Sub-element texts (current element plus sub index, and the sub position) are
                    // built only when the event reports sub-elements.
                    if (e.TotalSubElement > 0)
                    {
                        progressDescriptionDetailSub = string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressDescription"), e.CurrentElement, e.IndexCurrentSubElement);
                        progressPositionDetailSub = string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProgressDescriptionPosition"), e.IndexCurrentSubElement, e.TotalSubElement);
                    }

                    // Each non-empty AddStep becomes an extra row in the tracker, already marked
                    // Success.
                    if (!string.IsNullOrEmpty(e.AddStep))
                    {
                        _reverseEngineeringProcess.AddStep(ProgressTrackerStepStatus.Success, e.AddStep);
                    }

                    // Rows are zero-based, so IndexCurrentElement - 1 is the current row. For
                    // example, element 3 means row 2 becomes the current row and row 1 is the one
                    // before it.
                    if (!e.Finished)
                    {
                        // When user interaction is needed, the current row is marked Warning, with
                        // null sub-texts.
                        if (e.InteractionNeeded && _reverseEngineeringProcess != null)
                        {
                            _reverseEngineeringProcess.SetProgress(progressDescriptionDetail, progressPositionDetail, e.IndexCurrentElement - 1, ProgressTrackerStepStatus.Warning, null, null);
                        }
                        else if (progressDescriptionDetail == null && _reverseEngineeringProcess != null)
                        {
                            _reverseEngineeringProcess.SetProgress(progressDescriptionDetail, progressPositionDetail, e.IndexCurrentElement - 1, ProgressTrackerStepStatus.InProgress, string.Empty, string.Empty);
                        }
                        else if (_reverseEngineeringProcess != null)
                        {
                            _reverseEngineeringProcess.SetProgress(progressDescriptionDetail, progressPositionDetail, e.IndexCurrentElement - 2, ProgressTrackerStepStatus.Success, string.Empty, string.Empty);
                            _reverseEngineeringProcess.SetProgress(progressDescriptionDetail, progressPositionDetail, e.IndexCurrentElement - 1, ProgressTrackerStepStatus.InProgress, progressDescriptionDetailSub, progressPositionDetailSub);
                        }
                    }
                    else if (_reverseEngineeringProcess != null)
                    {
                        _reverseEngineeringProcess.SetProgress(progressDescriptionDetail, progressPositionDetail, e.IndexCurrentElement - 1, ProgressTrackerStepStatus.Success, string.Empty, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Handlers for the application filter page: Cancel closes, Next goes to the process,
        /// Previous returns to the filter page. Their errors go through the single-argument
        /// ManageException overload.
        /// </summary>
        private void SendingApplicationFilterPresenter_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseReverseEngineering();
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        /// <summary>
        /// Next from the application filter page starts the process page for the application at the
        /// model's current index.
        /// </summary>
        private void SendingApplicationFilterPresenter_Next_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogReferenceSelection != null)
                {
                    ManageSteps(ReverseEngineeringStep.ReverseEngineeringProcess, e.LogReferenceSelection as ReverseEngineeringModel, false);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        /// <summary>
        /// Previous from the application filter page returns to the distribution page as a back
        /// step.
        /// </summary>
        private void SendingApplicationFilterPresenter_Previous_Clicked(object sender, LogReferenceSelectionEventArgs e)
        {
            try
            {
                if (e != null && e.LogReferenceSelection != null)
                {
                    ManageSteps(ReverseEngineeringStep.SelectDistribution, e.LogReferenceSelection as ReverseEngineeringModel, true);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        /// <summary>
        /// Raises the completion event if anyone has subscribed. The sender argument is ignored and
        /// this presenter is always passed.
        /// </summary>
        private void OnReverseEngineering_Completed(object sender, ObjectEventArgs e)
        {
            if (ReverseEngineering_Completed != null)
            {
                ReverseEngineering_Completed(this, e);
            }
        }

        /// <summary>
        /// Prepares the model (creating it if absent and forcing File selection), loads the
        /// document library behind a loading icon, re-resolves the library folder, and shows the
        /// first page.
        /// </summary>
        private void StartProcess()
        {
            try
            {
                if (_model == null)
                {
                    _model = new ReverseEngineeringModel();
                }

                _model.SelectionType = LogReferenceSelectionType.File;
                _view.ShowLoadingIcon();

                _model.Library = DocumentLibraryUtil.ReuseOrGetLibrary();

                _view.HideLoadingIcon();

                // Makes the low memory usage mode option visible on the pages that read this flag.
                _model.LowMemoryUsageModeVisible = true;


                if (_model.LibraryFolder != null && _model.Library != null)
                {
                    // Looks the folder up again in the library just obtained, by its root-and-name
                    // path, so the model refers to that library's folder object.
                    _model.LibraryFolder = _model.Library.GetFolder(_model.LibraryFolder.GetRootNameAndName(), true);
                }

                ManageSteps(ReverseEngineeringStep.SelectLogSource, _model, false);
            }
            catch (GenericException generic)
            {
                // The loading icon is hidden here too, because an exception from the library load
                // skips the HideLoadingIcon call above.
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.User, generic.Title, generic.Message));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Central page switch. First it sets the header text for the target step, then it shows
        /// that step's control, moves the handlers from the previous child presenter to the new
        /// one, and passes the model. isBackStep only affects the identification step, which may
        /// skip itself.
        /// </summary>
        private void ManageSteps(ReverseEngineeringStep step, ReverseEngineeringModel model, bool isBackStep)
        {
            try
            {
                // Relies on the enum order: every step that comes before ReverseEngineeringProcess
                // gets its title and formatted display name as the header.
                if (step < ReverseEngineeringStep.ReverseEngineeringProcess)
                {
                    string title = ReverseEngineeringStepUtil.GetTitle(step);
                    string description = ReverseEngineeringStepUtil.GetDisplayName(step);
                    description = string.Format(description, ApplicationContext.Instance.ApplicationDisplayName);
                    SetProgress(title, description);
                }
                else if (step == ReverseEngineeringStep.ReverseEngineeringProcess)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringStep_ReverseEngineeringProcess");
                    // The header names the application being processed, but only while the index
                    // is inside the selected list. For example, index 1 of 3 appends " - " and the
                    // second application's string form.
                    if (model.SelectedSendingAndReceivingApplications != null && model.CurrentSendingAndReceivingApplication < model.SelectedSendingAndReceivingApplications.Count)
                    {
                        title = $"{title} - {model.SelectedSendingAndReceivingApplications.ElementAt<SendingAndReceivingApplication>(model.CurrentSendingAndReceivingApplication)}";
                    }

                    SetProgress(title, null);
                }

                switch (step)
                {
                    case ReverseEngineeringStep.SelectLogSource:

                        // Both Next handlers are removed because the same selector type serves two
                        // pages with different Next targets.
                        if (_logReferenceSelector != null)
                        {
                            _logReferenceSelector.Next_Clicked -= LogReferenceSelectorControlPresenter_File_Next_Clicked;
                            _logReferenceSelector.Previous_Clicked -= LogReferenceSelectorControlPresenter_SpecificationDefinition_Previous_Clicked;
                            _logReferenceSelector.Next_Clicked -= LogReferenceSelectorControlPresenter_SpecificationDefinition_Next_Clicked;
                            _logReferenceSelector.Cancel_Clicked -= LogReferenceSelectorControlPresenter_Cancel_Clicked;
                        }

                        // The view returns the child presenter for the newly shown control, and
                        // fresh handlers are attached to it.
                        _logReferenceSelector = _view.ShowLogReferenceSelectorControl();

                        _logReferenceSelector.Next_Clicked += LogReferenceSelectorControlPresenter_File_Next_Clicked;
                        _logReferenceSelector.Cancel_Clicked += LogReferenceSelectorControlPresenter_Cancel_Clicked;
                        // On the first page the selector runs in File mode and Previous is
                        // disabled.
                        model.SelectionType = LogReferenceSelectionType.File;
                        model.PreviousEnabled = false;
                        _logReferenceSelector.DisplayData(model);
                        break;

                    case ReverseEngineeringStep.SelectLogMessages:

                        if (_logReferenceSelector != null)
                        {
                            _logReferenceSelector.Next_Clicked -= LogReferenceSelectorControlPresenter_File_Next_Clicked;
                            _logReferenceSelector.Previous_Clicked -= LogReferenceSelectorControlPresenter_SpecificationDefinition_Previous_Clicked;
                            _logReferenceSelector.Next_Clicked -= LogReferenceSelectorControlPresenter_SpecificationDefinition_Next_Clicked;
                            _logReferenceSelector.Cancel_Clicked -= LogReferenceSelectorControlPresenter_Cancel_Clicked;
                        }

                        // Saved before the mode is switched to Specification below, so the filter
                        // page can restore the user's source choice.
                        _sourceSelectionType = model.SelectionType;

                        _logReferenceSelector = _view.ShowLogReferenceSelectorControl();

                        _logReferenceSelector.Previous_Clicked += LogReferenceSelectorControlPresenter_SpecificationDefinition_Previous_Clicked;
                        _logReferenceSelector.Next_Clicked += LogReferenceSelectorControlPresenter_SpecificationDefinition_Next_Clicked;
                        _logReferenceSelector.Cancel_Clicked += LogReferenceSelectorControlPresenter_Cancel_Clicked;
                        model.SelectionType = LogReferenceSelectionType.Specification;
                        model.PreviousEnabled = true;
                        _logReferenceSelector.DisplayData(model);
                        break;

                    case ReverseEngineeringStep.SelectDistribution:

                        if (_logFilterSelector != null)
                        {
                            _logFilterSelector.Previous_Clicked -= LogFilterSelectorControlPresenter_Previous_Clicked;
                            _logFilterSelector.Next_Clicked -= LogFilterSelectorControlPresenter_Next_Clicked;
                            _logFilterSelector.Cancel_Clicked -= LogFilterSelectorControlPresenter_Cancel_Clicked;
                            _logFilterSelector.Loading_Step -= LogFilterSelectorControlPresenter_Loading_Step;
                        }

                        _logFilterSelector = _view.ShowLogFilterSelectorControl();

                        _logFilterSelector.Previous_Clicked += LogFilterSelectorControlPresenter_Previous_Clicked;
                        _logFilterSelector.Next_Clicked += LogFilterSelectorControlPresenter_Next_Clicked;
                        _logFilterSelector.Cancel_Clicked += LogFilterSelectorControlPresenter_Cancel_Clicked;
                        _logFilterSelector.Loading_Step += LogFilterSelectorControlPresenter_Loading_Step;
                        // Restores the source page's selection type. The option to retrieve
                        // distribution data is shown only in the workgroup edition.
                        model.SelectionType = _sourceSelectionType;
                        model.DisplayRetrieveSelectionDataDistribution = ApplicationContext.Instance.IsWorkgroupEdition;
                        _logFilterSelector.DisplayData(model, true);
                        break;

                    case ReverseEngineeringStep.ApplicationIdentification:
                        // With zero or one application there is nothing to choose, so the page is
                        // skipped. A back move goes on to the filter page and a forward move goes
                        // to the process, both by recursive calls.
                        if (model.SendingAndReceivingApplications == null || model.SendingAndReceivingApplications.Count <= 1)
                        {
                            if (isBackStep)
                            {
                                ManageSteps(ReverseEngineeringStep.SelectDistribution, model, false);
                            }
                            else
                            {
                                ManageSteps(ReverseEngineeringStep.ReverseEngineeringProcess, model, false);
                            }
                        }
                        else
                        {
                            if (_sendingAndReceivingApplicationFilterPresenter != null)
                            {
                                _sendingAndReceivingApplicationFilterPresenter.Cancel_Clicked -= SendingApplicationFilterPresenter_Cancel_Clicked;
                                _sendingAndReceivingApplicationFilterPresenter.Next_Clicked -= SendingApplicationFilterPresenter_Next_Clicked;
                                _sendingAndReceivingApplicationFilterPresenter.Previous_Clicked -= SendingApplicationFilterPresenter_Previous_Clicked;
                            }

                            // The application filter page is shown only when there are at least
                            // two applications.
                            _sendingAndReceivingApplicationFilterPresenter = _view.ShowSendingApplicationFilterControl();
                            _sendingAndReceivingApplicationFilterPresenter.Cancel_Clicked += SendingApplicationFilterPresenter_Cancel_Clicked;
                            _sendingAndReceivingApplicationFilterPresenter.Next_Clicked += SendingApplicationFilterPresenter_Next_Clicked;
                            _sendingAndReceivingApplicationFilterPresenter.Previous_Clicked += SendingApplicationFilterPresenter_Previous_Clicked;

                            _sendingAndReceivingApplicationFilterPresenter.DisplayData(model);
                        }

                        break;

                    case ReverseEngineeringStep.ReverseEngineeringProcess:


                        if (_reverseEngineeringProcess != null)
                        {
                            _reverseEngineeringProcess.Previous_Clicked -= ReverseEngineeringProcessControlPresenter_Previous_Clicked;
                            _reverseEngineeringProcess.Next_Clicked -= ReverseEngineeringProcessControlPresenter_Next_Clicked;
                            _reverseEngineeringProcess.Cancel_Clicked -= ReverseEngineeringProcessControlPresenter_Cancel_Clicked;
                            _reverseEngineeringProcess.ReverseEngineering_Step -= ReverseEngineeringProcessControlPresenter_ReverseEngineering_Step;
                        }

                        // A new process control is shown for every application in the save loop,
                        // and its events are rewired each time.
                        _reverseEngineeringProcess = _view.ShowReverseEngineeringProcessControl();

                        _reverseEngineeringProcess.Previous_Clicked += ReverseEngineeringProcessControlPresenter_Previous_Clicked;
                        _reverseEngineeringProcess.Next_Clicked += ReverseEngineeringProcessControlPresenter_Next_Clicked;
                        _reverseEngineeringProcess.Cancel_Clicked += ReverseEngineeringProcessControlPresenter_Cancel_Clicked;
                        _reverseEngineeringProcess.ReverseEngineering_Step += ReverseEngineeringProcessControlPresenter_ReverseEngineering_Step;

                        _reverseEngineeringProcess.DisplayData(model);
                        break;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Exception, ex);
            }
        }

        /// <summary>
        /// Maps a process step to the 1-based number shown in the header. ConstructMessagesModel
        /// and AddingSegments share number 4. ControlCharacter and Export have no per-element list,
        /// and any step not listed gets 1 with no list.
        /// </summary>
        private int GetStepIndex(ReverseEngineeringStep step, out bool displayProgress)
        {
            displayProgress = false;
            int stepInt = 1;
            switch (step)
            {
                case ReverseEngineeringStep.SpecificationConstruction:
                    stepInt = 1;
                    displayProgress = true;
                    break;

                case ReverseEngineeringStep.ControlCharacter:
                    stepInt = 2;
                    break;

                case ReverseEngineeringStep.CollectAllMessages:
                    stepInt = 3;
                    displayProgress = true;
                    break;

                case ReverseEngineeringStep.ConstructMessagesModel:
                case ReverseEngineeringStep.AddingSegments:
                    stepInt = 4;
                    displayProgress = true;
                    break;

                case ReverseEngineeringStep.CollectNodeMessageFlows:
                    stepInt = 5;
                    displayProgress = true;
                    break;

                case ReverseEngineeringStep.Export:
                    // Export is the last step, so its number equals the total: 6 when message
                    // flows are collected, otherwise 5.
                    stepInt = _model.CollectMessageFlows ? 6 : 5;
                    break;
            }

            return stepInt;
        }

        /// <summary>
        /// Delegate used to call UpdateMessageLoadingStatus again on the view's thread.
        /// </summary>
        protected delegate void DelegateUpdateMessageLoadingStatus(LoadingProgressEventArgs progress);
        /// <summary>
        /// Shows message-loading progress on the view, re-entering itself through InvokeMethod when
        /// the view requires it. A null progress object is ignored.
        /// </summary>
        private void UpdateMessageLoadingStatus(LoadingProgressEventArgs progress)
        {
            try
            {
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateUpdateMessageLoadingStatus(UpdateMessageLoadingStatus), new object[] { progress });
                }
                else
                {
                    if (progress != null)
                    {
                        string notAvailable = ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLogUnknownNumber");
                        // A TotalElement of int.MaxValue is shown with the unknown-number text
                        // instead of the figure. Otherwise the text reads as the current index
                        // against the total.
                        string loadingMessage = string.Format(ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLog"), progress.IndexCurrentElement, (progress.TotalElement < int.MaxValue) ? progress.TotalElement.ToString() : notAvailable);

                        // Example with 100 messages: element 1 opens the progress icon, element 50
                        // updates it, and element 100 updates it and then hides it.
                        if (progress.IndexCurrentElement <= 1 && !progress.Finished)
                        {
                            _view.ShowProgressIcon(loadingMessage, progress.TotalElement);
                        }
                        else if (progress.IndexCurrentElement < progress.TotalElement)
                        {
                            _view.UpdateProgressIcon(loadingMessage, progress.IndexCurrentElement, progress.TotalElement);
                        }
                        else
                        {
                            _view.UpdateProgressIcon(loadingMessage, progress.IndexCurrentElement, progress.TotalElement);
                            _view.HideProgressIcon();
                        }

                        // Also hides the icon when loading finishes, or when the index reaches the
                        // total, whichever branch ran above.
                        if (progress.Finished || progress.IndexCurrentElement == progress.TotalElement)
                        {
                            _view.HideProgressIcon();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }
        #endregion
    }
}
