/*
 * Runs a step-by-step reverse-engineering wizard for HL7 message data by connecting a view to a
 * ReverseEngineering worker. RegisterView subscribes to the view's events, and DisplayData builds
 * a worker from the model and starts its initialization step. From then on, _currentStep records
 * where the wizard is, and each Next press either starts the next worker step or, once the wizard
 * is done, acts as Save. The worker reports each finished step through events that may arrive off
 * the UI thread, so every finish handler first re-enters itself on the view's thread through
 * InvokeMethod, then resets the worker thread, advances _currentStep and re-enables navigation.
 * RegisterView must run before DisplayData, because the handlers dereference _view. UnregisterView
 * detaches both the view and the worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Message = Almevan.Shared.HL7.Message.Message;

using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;

namespace Almevan.Conformance.Shared.Presentation {
    /// <summary>
    /// _view, _resourceManager, _reverseEngineering and _currentStep are shared by every handler
    /// below; until RegisterView succeeds, _view is null and Data returns null.
    /// </summary>
    public class ReverseEngineeringProcessControlPresenter : PresenterBase {
        /// <summary>
        /// This is the model currently bound to the view, or null when no view is registered.
        /// </summary>
        public ReverseEngineeringModel Data {
            get { return _view == null ? null : _view.ReverseEngineering; }
        }

        /// <summary>
        /// Raised when Previous is pressed on the options or segment-analysis step, carrying the
        /// view's model so the host can go back a page itself.
        /// </summary>
        public event EventHandler<ReverseEngineeringEventArgs> Previous_Clicked;
        /// <summary>
        /// Raised only from the final Save press, after the name has the default specification
        /// extension and a local or library folder is set.
        /// </summary>
        public event EventHandler<ReverseEngineeringEventArgs> Next_Clicked;
        /// <summary>
        /// Raised after any running worker step has been asked to stop.
        /// </summary>
        public event EventHandler<EventArgs> Cancel_Clicked;
        /// <summary>
        /// Carries both the worker's own progress steps and the step changes this presenter makes,
        /// so the host sees a single stream of step notifications.
        /// </summary>
        public event EventHandler<ReverseEngineeringProgressEventArgs> ReverseEngineering_Step;

        /// <summary>
        /// The base registration sets IsViewRegistered, and the view, resource manager and nine
        /// view events are stored only when it does. Failures go to ManageException rather than
        /// ShowError, because ShowError dereferences _view, which may not be set yet.
        /// </summary>
        public void RegisterView(IReverseEngineeringProcessControlView view, ResourceManager resourceManager) {
            try {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered) {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.SpecificationName_Changed += View_SpecificationName_Changed;
                    _view.Browse_Clicked += View_Browse_Clicked;
                    _view.Previous_Clicked += View_Previous_Clicked;
                    _view.Next_Clicked += View_Next_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.Options_Changed += View_Options_Changed;
                    _view.AddMessageFlowIdentificationField_Clicked += View_AddMessageFlowIdentificationField_Clicked;
                    _view.DeleteMessageIdentificationField_Clicked += View_DeleteMessageIdentificationField_Clicked;
                    _view.DeleteMessageIdentificationFields_Clicked += View_DeleteMessageIdentificationFields_Clicked;
                }
            } catch (Exception exception) {
                ManageException(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Undoes RegisterView together with the worker subscriptions made in DisplayData, then
        /// asks the worker to stop. The empty catch means teardown never throws to the caller.
        /// </summary>
        public void UnregisterView() {
            try {
                if (_view != null) {
                    _view.SpecificationName_Changed -= View_SpecificationName_Changed;
                    _view.Browse_Clicked -= View_Browse_Clicked;
                    _view.Previous_Clicked -= View_Previous_Clicked;
                    _view.Next_Clicked -= View_Next_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.Options_Changed -= View_Options_Changed;
                    _view.AddMessageFlowIdentificationField_Clicked -= View_AddMessageFlowIdentificationField_Clicked;
                    _view.DeleteMessageIdentificationField_Clicked -= View_DeleteMessageIdentificationField_Clicked;
                    _view.DeleteMessageIdentificationFields_Clicked -= View_DeleteMessageIdentificationFields_Clicked;
                }

                // The worker exists only after DisplayData has been called with a non-null model.
                if (_reverseEngineering != null) {
                    _reverseEngineering.ReverseEngineering_Error -= ReverseEngineering_ReverseEngineering_Error;
                    _reverseEngineering.ReverseEngineering_Step -= ReverseEngineering_ReverseEngineering_Step;
                    _reverseEngineering.ReverseEngineering_Question -= ReverseEngineering_ReverseEngineering_Question;
                    _reverseEngineering.InitializationStep_Finished -= ReverseEngineering_InitializationStep_Finished;
                    _reverseEngineering.SegmentAnalysisStep_Finished -= ReverseEngineering_SegmentAnalysisStep_Finished;
                    _reverseEngineering.DataTypeAnalysisStep_Finished -= ReverseEngineering_DataTypeAnalysisStep_Finished;
                    _reverseEngineering.DataTypeAnalysisStep_Error -= ReverseEngineering_DataTypeAnalaysisStep_Error;
                    _reverseEngineering.MessageFlowsAnalysisStep_Finished -= ReverseEngineering_MessageFlowsAnalysisStep_Finished;

                    // The stop request comes after unsubscribing, so a step that finishes while
                    // stopping has no handler left in this presenter.
                    _reverseEngineering.RequestStop();
                }
            } catch {
            }
        }

        /// <summary>
        /// Resets the navigation buttons and binds the model. For a non-null model it also creates
        /// a new worker configured from that model and starts initialization at once;
        /// InitializationStepFinished later moves the wizard to the options step. A null model
        /// leaves an empty view with Previous and Next disabled.
        /// </summary>
        public void DisplayData(ReverseEngineeringModel data) {
            try {
                _view.NextText = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControlNextText");
                _view.PreviousEnabled = false;
                _view.NextEnabled = false;
                _view.ReverseEngineering = data;
                if (data != null) {
                    // _currentStep is set before the worker starts, so a Previous or Next press
                    // during initialization sees INITIALIZATION.
                    _currentStep = ReverseEngineeringStep.INITIALIZATION;

                    _reverseEngineering = new ReverseEngineering();
                    _reverseEngineering.GenerateNewTableWithContent = data.GenerateNewTableWithContent;
                    _reverseEngineering.ReferenceSpecificationDefinition = data.ReferenceSpecificationDefinition;
                    _reverseEngineering.LowMemoryUsageModeEnabled = data.LowMemoryUsageModeEnabled;

                    // SourceFiles keeps the worker's own value when the model has no file
                    // messages.
                    if (data.FileMessages != null && data.FileMessages.Count > 0) {
                        _reverseEngineering.SourceFiles = data.FileMessages.Keys.ToList();
                    }

                    // Normal mode gives the worker full messages and segments, while low-memory
                    // mode gives it pointers. When a log data order exists, only its selected
                    // messages or pointers are passed, copied into a new list so the worker's list
                    // is separate from the model's collection.
                    if (!data.LowMemoryUsageModeEnabled) {
                        _reverseEngineering.Messages = new List<Message>(data.LogDataOrder != null ? data.LogDataOrder.SelectedMessages : data.Messages);
                        _reverseEngineering.Segments = data.Segments;
                        _reverseEngineering.SegmentGrouping = data.SegmentGrouping;
                    } else {
                        _reverseEngineering.MessagePointers = new List<MessagePointer>(data.LogDataOrder != null ? data.LogDataOrder.SelectedMessagePointers : data.MessagePointers);
                        _reverseEngineering.SegmentPointers = data.SegmentPointers;
                        _reverseEngineering.SegmentPointerGrouping = data.SegmentPointerGrouping;
                    }

                    _reverseEngineering.CurrentSendingAndReceivingApplication = data.GetCurrentSendingAndReceivingApplication();

                    // The handlers are attached before StartInitializationStep, so the first
                    // completion or error event has a handler to reach.
                    _reverseEngineering.ReverseEngineering_Error += ReverseEngineering_ReverseEngineering_Error;
                    _reverseEngineering.ReverseEngineering_Step += ReverseEngineering_ReverseEngineering_Step;
                    _reverseEngineering.ReverseEngineering_Question += ReverseEngineering_ReverseEngineering_Question;
                    _reverseEngineering.InitializationStep_Finished += ReverseEngineering_InitializationStep_Finished;
                    _reverseEngineering.SegmentAnalysisStep_Finished += ReverseEngineering_SegmentAnalysisStep_Finished;
                    _reverseEngineering.DataTypeAnalysisStep_Finished += ReverseEngineering_DataTypeAnalysisStep_Finished;
                    _reverseEngineering.DataTypeAnalysisStep_Error += ReverseEngineering_DataTypeAnalaysisStep_Error;
                    _reverseEngineering.MessageFlowsAnalysisStep_Finished += ReverseEngineering_MessageFlowsAnalysisStep_Finished;

                    _reverseEngineering.StartInitializationStep();
                }
            } catch (Exception exception) {
                // ShowError also asks the worker to stop before reporting.
                ShowError(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Lets the host stop the running worker step; it does nothing until DisplayData has
        /// created a worker.
        /// </summary>
        public void RequestStop() {
            try {
                if (_reverseEngineering != null) {
                    _reverseEngineering.RequestStop();
                }
            } catch (Exception exception) {
                ManageException(exception);
            }
        }

        /// <summary>
        /// Next acts as Save only in REVERSEENGINEERINGDONE, so editing the name enables it there
        /// only when the name is non-empty. At every other step, a name change disables Next.
        /// </summary>
        private void View_SpecificationName_Changed(object sender, EventArgs e) {
            try {
                if (_currentStep == ReverseEngineeringStep.REVERSEENGINEERINGDONE && _view.ReverseEngineering != null && !String.IsNullOrEmpty(_view.ReverseEngineering.SpecificationName)) {
                    _view.NextEnabled = true;
                } else {
                    _view.NextEnabled = false;
                }
            } catch (Exception exception) {
                // Errors here are only logged, with no dialog shown.
                ErrorUtil.LogError(exception);
            }
        }

        /// <summary>
        /// Lets the user choose where to save. A library selection stores the library folder and
        /// its root-qualified path; otherwise the local file's full path becomes a DirectoryInfo.
        /// In both cases the specification name is replaced by one not already used at that
        /// destination.
        /// </summary>
        private void View_Browse_Clicked(object sender, EventArgs e) {
            try {
                string ttlOpenLibraryItem = ResourceUtil.GetResource(_resourceManager, "ttlReverseEngineeringProcessControl_OpenSaveLibraryItemTitle");
                OpenDialogResult result = _view.ShowLibrarySelectFolderDialog(ttlOpenLibraryItem);
                if (result != null) {
                    if (result.OpenEntry.LibraryFile != null) {
                        _view.ReverseEngineering.LibraryFolder = result.OpenEntry.LibraryFile.LibraryFolder;
                        _view.ReverseEngineering.FolderPath = result.OpenEntry.LibraryFile.LibraryFolder.GetRootNameAndName();
                        _view.ReverseEngineering.SpecificationName = _view.ReverseEngineering.LibraryFolder.GetUnusedName(_view.ReverseEngineering.SpecificationName);
                    } else {
                        _view.ReverseEngineering.LocalFolder = new System.IO.DirectoryInfo(result.OpenEntry.LocalFile.FullName);
                        _view.ReverseEngineering.FolderPath = _view.ReverseEngineering.LocalFolder.Name;
                        _view.ReverseEngineering.SpecificationName = FileUtil.GetUniqueName(result.OpenEntry.LocalFile.FullName, _view.ReverseEngineering.SpecificationName);
                    }
                    // Assigning the model back to the view property runs the view's setter again
                    // with the updated folder path and name.
                    _view.ReverseEngineering = _view.ReverseEngineering;
                }
            } catch (Exception exception) {
                ShowError(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Any running step is stopped first. From options or segment analysis, the host takes over
        /// through Previous_Clicked. From any later step, the presenter returns to the options page
        /// itself. For example, on DATATYPEANALYSIS a Previous press sets REVERSEENGINEERINGOPTIONS
        /// with OptionsChoiceEnabled true, so the next Next press applies the options and restarts
        /// segment analysis.
        /// </summary>
        private void View_Previous_Clicked(object sender, EventArgs e) {
            try {
                if (_reverseEngineering != null) {
                    _reverseEngineering.RequestStop();
                }

                if (_currentStep == ReverseEngineeringStep.REVERSEENGINEERINGOPTIONS || _currentStep == ReverseEngineeringStep.SEGMENTANALYSIS) {
                    OnPrevious_Clicked(sender, new ReverseEngineeringEventArgs(_view.ReverseEngineering));
                } else {
                    _view.NextText = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControlNextText");
                    _currentStep = ReverseEngineeringStep.REVERSEENGINEERINGOPTIONS;
                    _view.OptionsChoiceEnabled = true;
                    _view.NextEnabled = true;
                    _view.PreviousEnabled = true;
                    OnReverseEngineering_Step(this, new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.REVERSEENGINEERINGOPTIONS));
                }
            } catch (Exception exception) {
                ShowError(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Works as a state machine on _currentStep. On options, a press with the options hidden
        /// shows them prefilled from the model, and a press with them shown applies them and starts
        /// segment analysis. After segment analysis, it starts data type or field analysis. After
        /// that, it starts message flow analysis only when flows are collected; otherwise, and
        /// after message flows, it moves to DONE. In DONE, the press saves.
        /// </summary>
        private void View_Next_Clicked(object sender, EventArgs e) {
            try {
                if (_view.ReverseEngineering != null) {
                    // The option controls are hidden, so this press only shows them, loaded from
                    // the model's current values, without starting any worker step.
                    if (_currentStep == ReverseEngineeringStep.REVERSEENGINEERINGOPTIONS && !_view.OptionsChoiceEnabled) {
                        _view.ProcessEnabled = false;
                        _view.NextEnabled = true;
                        _view.OptionsChoiceEnabled = true;
                        _view.GenerateNewTableWithContent = _view.ReverseEngineering.GenerateNewTableWithContent;
                        _view.OverrideFieldLength = _view.ReverseEngineering.OverrideFieldLength;
                        _view.OverrideFieldUsage = _view.ReverseEngineering.OverrideFieldUsage;
                        _view.OverrideFieldMax = _view.ReverseEngineering.OverrideFieldMax;
                        _view.CollectMessageFlows = _view.ReverseEngineering.CollectMessageFlows;

                        // A default message flow identification is rebuilt only when none exists
                        // or its specification definition differs from the model's reference one,
                        // so identifiers the user has edited survive a trip back through Previous.
                        if (_view.MessageFlowIdentification == null || _view.MessageFlowIdentification.SpecificationDefinition != _view.ReverseEngineering.ReferenceSpecificationDefinition) {
                            var messageFlowIdentification = MessageFlowIdentification.CreateDefaultMessageFlowIdentification(_view.ReverseEngineering.ReferenceSpecificationDefinition.HL7Version);
                            _view.MessageFlowIdentification = new MessageFlowIdentificationModel(messageFlowIdentification, _view.ReverseEngineering.ReferenceSpecificationDefinition);
                        }

                        OnReverseEngineering_Step(this, new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.REVERSEENGINEERINGOPTIONS));
                    } else if (_currentStep == ReverseEngineeringStep.REVERSEENGINEERINGOPTIONS) {
                        _view.ProcessEnabled = false;
                        _view.NextEnabled = false;
                        _view.ReverseEngineering.FieldAnalysisType = _view.FieldAnalysisType;
                        _view.ReverseEngineering.GenerateNewTableWithContent = _view.GenerateNewTableWithContent;
                        _view.ReverseEngineering.OverrideFieldLength = _view.OverrideFieldLength;
                        _view.ReverseEngineering.OverrideFieldUsage = _view.OverrideFieldUsage;
                        _view.ReverseEngineering.OverrideFieldMax = _view.OverrideFieldMax;
                        _view.ReverseEngineering.CollectMessageFlows = _view.CollectMessageFlows;

                        if (_reverseEngineering != null) {
                            _reverseEngineering.FieldAnalysisType = _view.ReverseEngineering.FieldAnalysisType;
                            _reverseEngineering.GenerateNewTableWithContent = _view.GenerateNewTableWithContent;
                            _reverseEngineering.OverrideFieldLength = _view.OverrideFieldLength;
                            _reverseEngineering.OverrideFieldUsage = _view.OverrideFieldUsage;
                            _reverseEngineering.OverrideFieldMax = _view.OverrideFieldMax;
                            _reverseEngineering.CollectMessageFlows = _view.CollectMessageFlows;

                            var messageFlowIdentification = _view.MessageFlowIdentification.GetObjectFromModel();
                            // When message flows are collected but no identifier fields remain,
                            // the user is warned and the default identifier set is used instead of
                            // an empty one.
                            if (!messageFlowIdentification.ContainsIdentifier && _reverseEngineering.CollectMessageFlows) {
                                string ttlReloadDefaultFields = ResourceUtil.GetResource(_resourceManager, "ttlReverseEngineeringProcessControl_ReloadDefaultFields");
                                string lblReloadDefaultFields = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControl_ReloadDefaultFields");
                                _view.ShowWarning(new WarningMessage(ttlReloadDefaultFields, lblReloadDefaultFields));
                                messageFlowIdentification = MessageFlowIdentification.CreateDefaultMessageFlowIdentification(_view.ReverseEngineering.ReferenceSpecificationDefinition.HL7Version);
                            }

                            _reverseEngineering.MessageFlowIdentification = messageFlowIdentification;
                        }

                        // _currentStep stays at options and Next stays disabled until
                        // SegmentAnalysisStepFinished moves the wizard to SEGMENTANALYSIS.
                        _view.OptionsChoiceEnabled = false;
                        _view.NextText = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControlNextText");

                        if (_reverseEngineering != null) {
                            _reverseEngineering.StartSegmentAnalysisStep();
                        }
                    } else if (_currentStep == ReverseEngineeringStep.SEGMENTANALYSIS) {
                        _view.ProcessEnabled = false;
                        _view.NextEnabled = false;
                        // _currentStep takes the chosen field analysis type as its value, which is
                        // why later branches accept either DATATYPEANALYSIS or FIELDANALYSIS.
                        _currentStep = _view.FieldAnalysisType;

                        if (_reverseEngineering != null) {
                            _reverseEngineering.StartDataTypeAnalysisStep();
                        }
                    } else if ((_currentStep == ReverseEngineeringStep.DATATYPEANALYSIS || _currentStep == ReverseEngineeringStep.FIELDANALYSIS) && _reverseEngineering.CollectMessageFlows) {
                        _view.ProcessEnabled = false;
                        _view.NextEnabled = false;

                        if (_reverseEngineering != null) {
                            _reverseEngineering.StartMessageFlowsAnalysisStep();
                        }
                    } else if (_currentStep == ReverseEngineeringStep.MESSAGEFLOWSANALYSIS || ((_currentStep == ReverseEngineeringStep.DATATYPEANALYSIS || _currentStep == ReverseEngineeringStep.FIELDANALYSIS) && !_reverseEngineering.CollectMessageFlows)) {
                        _view.ProcessEnabled = false;
                        _view.NextEnabled = true;
                        _view.PreviousEnabled = false;
                        _view.NextText = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControlSaveText");
                        _currentStep = ReverseEngineeringStep.REVERSEENGINEERINGDONE;
                        _view.SaveSpecificationEnabled = true;
                        OnReverseEngineering_Step(this, new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.REVERSEENGINEERINGDONE));
                    } else {
                        if (_view.ReverseEngineering.GeneratedSpecificationDefinition != null && !String.IsNullOrEmpty(_view.ReverseEngineering.SpecificationName)) {
                            if (_view.ReverseEngineering.LocalFolder != null || _view.ReverseEngineering.LibraryFolder != null) {
                                if (!_view.ReverseEngineering.SpecificationName.EndsWith(DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.HL7Specification))) {
                                    _view.ReverseEngineering.SpecificationName = String.Format("{0}.{1}", _view.ReverseEngineering.SpecificationName, DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.HL7Specification));
                                }
                                OnNext_Clicked(sender, new ReverseEngineeringEventArgs(_view.ReverseEngineering));
                            } else {
                                string ttlNoFolderSelected = ResourceUtil.GetResource(_resourceManager, "ttlReverseEngineeringSaveSpecificationNoFolderSelected");
                                string lblNoFolderSelected = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringSaveSpecificationNoFolderSelected");
                                _view.ShowWarning(new WarningMessage(ttlNoFolderSelected, lblNoFolderSelected));
                            }
                        }
                    }
                }
            } catch (Exception exception) {
                ShowError(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Stops any running step, then passes the original sender and arguments on to the host.
        /// </summary>
        private void View_Cancel_Clicked(object sender, EventArgs e) {
            try {
                if (_reverseEngineering != null) {
                    _reverseEngineering.RequestStop();
                }

                OnCancel_Clicked(sender, e);
            } catch (Exception exception) {
                ShowError(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Only a change to the message flow collection option is handled here: it updates the
        /// model at once and re-reports the options step so the host can refresh. All other options
        /// are read when Next is pressed with the options shown.
        /// </summary>
        private void View_Options_Changed(object sender, EventArgs e) {
            try {
                if (_view.ReverseEngineering.CollectMessageFlows != _view.CollectMessageFlows) {
                    _view.ReverseEngineering.CollectMessageFlows = _view.CollectMessageFlows;
                    OnReverseEngineering_Step(this, new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.REVERSEENGINEERINGOPTIONS));
                }
            } catch (Exception exception) {
                ShowError(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Adds an empty identifier row for the user to fill in.
        /// </summary>
        private void View_AddMessageFlowIdentificationField_Clicked(object sender, EventArgs e) {
            try {
                _view.MessageFlowIdentification.Identifiers.Add(new MessageFlowIdentificationFieldModel());
            } catch (Exception exception) {
                ManageException(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Only MessageFlowIdentificationFieldModel payloads are removed; any other payload is
        /// ignored.
        /// </summary>
        private void View_DeleteMessageIdentificationField_Clicked(object sender, ObjectEventArgs e) {
            try {
                var item = e.Object as MessageFlowIdentificationFieldModel;
                if (item != null) {
                    _view.MessageFlowIdentification.Identifiers.Remove(item);
                }
            } catch (Exception exception) {
                ManageException(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Clears all identifiers. Confirmation is asked only when there is more than one, so a
        /// single identifier is removed without a prompt. Any answer other than Yes leaves the list
        /// unchanged, and an empty list is left alone.
        /// </summary>
        private void View_DeleteMessageIdentificationFields_Clicked(object sender, EventArgs e) {
            try {
                if (_view.MessageFlowIdentification.ContainsIdentifier) {
                    if (_view.MessageFlowIdentification.Identifiers.Count > 1) {
                        string ttlDelete = ResourceUtil.GetResource(_resourceManager, "ttlReverseEngineeringProcessControl_DeleteMessageIdentificationFields");
                        string lblDelete = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControl_DeleteMessageIdentificationFields");
                        if (_view.ShowQuestion(new QuestionMessage(ttlDelete, lblDelete, MessageBoxButton.YesNo)) != DialogResult.Yes) {
                            return;
                        }
                    }

                    _view.MessageFlowIdentification.Identifiers.Clear();
                }
            } catch (Exception exception) {
                ManageException(ErrorType.ApplicationError, exception);
            }
        }

        /// <summary>
        /// Passes the worker's own progress notifications on to the host.
        /// </summary>
        private void ReverseEngineering_ReverseEngineering_Step(object sender, ReverseEngineeringProgressEventArgs e) {
            OnReverseEngineering_Step(sender, e);
        }

        /// <summary>
        /// Can run on the worker's thread. ShowReverseEngineeringDataTypeSelector moves the dialog
        /// to the UI thread, and the user's choice replaces e.DataTypeSelection in the same args
        /// object the worker raised. A null result leaves the proposed selection as it was.
        /// </summary>
        private void ReverseEngineering_ReverseEngineering_Question(object sender, ReverseEngineeringQuestionEventArgs e) {
            if (e != null && e.DataTypeSelection != null) {
                var selection = ShowReverseEngineeringDataTypeSelector(new ReverseEngineeringDataTypeSelectionModel(e.DataTypeSelection));
                if (selection != null) {
                    e.DataTypeSelection = selection.Selection;
                }
            }
        }

        /// <summary>
        /// Worker errors without an exception are ignored; the others go through ShowError, which
        /// also stops the worker.
        /// </summary>
        private void ReverseEngineering_ReverseEngineering_Error(object sender, ReverseEngineeringErrorEventArgs e) {
            if (e != null && e.Exception != null) {
                ShowError(ErrorType.ApplicationError, e.Exception);
            }
        }

        private void ReverseEngineering_InitializationStep_Finished(object sender, EventArgs e) {
            InitializationStepFinished();
        }

        private void ReverseEngineering_SegmentAnalysisStep_Finished(object sender, EventArgs e) {
            SegmentAnalysisStepFinished();
        }

        private void ReverseEngineering_DataTypeAnalysisStep_Finished(object sender, EventArgs e) {
            DataTypeAnalysisStepFinished();
        }

        private void ReverseEngineering_DataTypeAnalaysisStep_Error(object sender, EventArgs e) {
            DataTypeAnalysisStepError();
        }

        private void ReverseEngineering_MessageFlowsAnalysisStep_Finished(object sender, EventArgs e) {
            MessageFlowsAnalysisStepFinished();
        }

        /// <summary>
        /// Each On* helper raises its event only when there is a subscriber.
        /// </summary>
        private void OnPrevious_Clicked(object sender, ReverseEngineeringEventArgs e) {
            if (Previous_Clicked != null) {
                Previous_Clicked(sender, e);
            }
        }

        private void OnNext_Clicked(object sender, ReverseEngineeringEventArgs e) {
            if (Next_Clicked != null) {
                Next_Clicked(sender, e);
            }
        }

        private void OnCancel_Clicked(object sender, EventArgs e) {
            if (Cancel_Clicked != null) {
                Cancel_Clicked(sender, e);
            }
        }

        private void OnReverseEngineering_Step(object sender, ReverseEngineeringProgressEventArgs e) {
            if (ReverseEngineering_Step != null) {
                ReverseEngineering_Step(sender, e);
            }
        }

        /// <summary>
        /// Each protected delegate below matches the method that re-invokes itself through
        /// _view.InvokeMethod when called off the UI thread.
        /// </summary>
        protected delegate void DelegateShowError(ErrorType errorType, Exception exception);

        /// <summary>
        /// Once on the UI thread, it stops the worker and then reports. An out-of-memory failure is
        /// shown as a user error with its own title and text, and anything else as an application
        /// error. Failures while reporting are swallowed.
        /// </summary>
        private void ShowError(ErrorType errorType, Exception exception) {
            if (_view.InvokeMethodRequired) {
                _view.InvokeMethod(new DelegateShowError(ShowError), errorType, exception);
            } else {
                try {
                    if (_reverseEngineering != null) {
                        _reverseEngineering.RequestStop();
                    }

                    if (exception is OutOfMemoryException) {
                        ManageException(ErrorType.UserError, "ttlReverseEngineeringProcessControlOutOfMemoryError", "lblReverseEngineeringProcessControlOutOfMemoryError", exception);
                    } else {
                        ManageException(ErrorType.ApplicationError, exception);
                    }
                } catch {
                }
            }
        }

        protected delegate ReverseEngineeringDataTypeSelectionModel DelegateShowReverseEngineeringDataTypeSelector(ReverseEngineeringDataTypeSelectionModel reverseEngineeringDataTypeSelection);

        /// <summary>
        /// On another thread, the view's InvokeMethod result is cast back to the selection model,
        /// so the caller gets the dialog's answer either way.
        /// </summary>
        private ReverseEngineeringDataTypeSelectionModel ShowReverseEngineeringDataTypeSelector(ReverseEngineeringDataTypeSelectionModel reverseEngineeringDataTypeSelection) {
            if (_view.InvokeMethodRequired) {
                return (ReverseEngineeringDataTypeSelectionModel)_view.InvokeMethod(new DelegateShowReverseEngineeringDataTypeSelector(ShowReverseEngineeringDataTypeSelector), reverseEngineeringDataTypeSelection);
            } else {
                return _view.ShowReverseEngineeringDataTypeSelector(reverseEngineeringDataTypeSelection);
            }
        }

        protected delegate void DelegateInitializationStepFinished();

        /// <summary>
        /// ResetThread runs on every step-finished path before navigation is re-enabled. After
        /// that, the wizard moves to options, and the next Next press lands in one of the two
        /// options branches depending on OptionsChoiceEnabled.
        /// </summary>
        private void InitializationStepFinished() {
            if (_view.InvokeMethodRequired) {
                _view.InvokeMethod(new DelegateInitializationStepFinished(InitializationStepFinished));
            } else {
                if (_reverseEngineering != null) {
                    _reverseEngineering.ResetThread();
                }

                _currentStep = ReverseEngineeringStep.REVERSEENGINEERINGOPTIONS;

                _view.PreviousEnabled = true;
                _view.NextEnabled = true;
                _view.ProcessText = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControlFirstStepFinished");
                _view.ProcessEnabled = true;

                // The event names the step that just finished, not the new _currentStep.
                OnReverseEngineering_Step(this, new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.INITIALIZATION));
            }
        }

        protected delegate void DelegateSegmentAnalysisStepFinished();

        private void SegmentAnalysisStepFinished() {
            if (_view.InvokeMethodRequired) {
                _view.InvokeMethod(new DelegateSegmentAnalysisStepFinished(SegmentAnalysisStepFinished));
            } else {
                if (_reverseEngineering != null) {
                    _reverseEngineering.ResetThread();
                }

                // From SEGMENTANALYSIS, Next starts data type or field analysis, and Previous
                // hands control back to the host.
                _currentStep = ReverseEngineeringStep.SEGMENTANALYSIS;

                _view.PreviousEnabled = true;
                _view.NextEnabled = true;
                _view.ProcessText = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControlSecondStepFinished");
                _view.ProcessEnabled = true;

                OnReverseEngineering_Step(this, new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.SEGMENTANALYSIS));
            }
        }

        protected delegate void DelegateDataTypeAnalysisStepFinished();

        /// <summary>
        /// Fills in a default specification name and description, chooses a destination folder,
        /// stores the generated definition and reports the chosen field analysis type. The name
        /// template is used only when the current application index falls inside the selected list.
        /// For example, with three selected applications, index 1 formats the name from the second
        /// entry, while index 3 falls back to the plain default name.
        /// </summary>
        private void DataTypeAnalysisStepFinished() {
            if (_view.InvokeMethodRequired) {
                _view.InvokeMethod(new DelegateDataTypeAnalysisStepFinished(DataTypeAnalysisStepFinished));
            } else {
                if (_view.ReverseEngineering != null) {
                    String specificationName;
                    if (_view.ReverseEngineering.SelectedSendingAndReceivingApplications != null && _view.ReverseEngineering.CurrentSendingAndReceivingApplication < _view.ReverseEngineering.SelectedSendingAndReceivingApplications.Count) {
                        specificationName = String.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringSendingApplicationSpecificationName"), _view.ReverseEngineering.SelectedSendingAndReceivingApplications.ElementAt(_view.ReverseEngineering.CurrentSendingAndReceivingApplication));
                    } else {
                        specificationName = ResourceUtil.GetResource(_resourceManager, "namReverseEngineeringSpecificationName");
                    }

                    String specificationDescription = String.Format(ResourceUtil.GetResource(_resourceManager, "namReverseEngineeringSpecificationDescription"), _view.ReverseEngineering.ReferenceLibraryDocument.Name);

                    _view.ReverseEngineering.SpecificationName = specificationName;
                    _view.ReverseEngineering.SpecificationDescription = specificationDescription;

                    if (_view.ReverseEngineering.Library != null) {
                        // Folder choice: a library folder that is already chosen is kept;
                        // otherwise the library's folder for the context's document library root
                        // is used; failing that, the first folder that is not read-only is used.
                        if (_view.ReverseEngineering.LibraryFolder == null && Almevan.Shared.UI.Presentation.Context.Instance.DocumentLibraryRoot != null) {
                            _view.ReverseEngineering.LibraryFolder = _view.ReverseEngineering.Library.GetFolder(Almevan.Shared.UI.Presentation.Context.Instance.DocumentLibraryRoot.GetRootNameAndName(), true);
                        }
                        if (_view.ReverseEngineering.LibraryFolder == null) {
                            var folder = _view.ReverseEngineering.Library.GetFolders().FirstOrDefault(p => !p.IsReadOnly);
                            if (folder != null) {
                                _view.ReverseEngineering.LibraryFolder = folder;
                            }
                        }
                        // Once a folder is known, its path is shown and the name is made unique
                        // within it.
                        if (_view.ReverseEngineering.LibraryFolder != null) {
                            _view.ReverseEngineering.FolderPath = _view.ReverseEngineering.LibraryFolder.GetRootNameAndName();
                            _view.ReverseEngineering.SpecificationName = _view.ReverseEngineering.LibraryFolder.GetUnusedName(_view.ReverseEngineering.SpecificationName);
                        }
                    }
                }
                if (_reverseEngineering != null) {
                    _view.ReverseEngineering.GeneratedSpecificationDefinition = _reverseEngineering.GeneratedSpecificationDefinition;
                    _reverseEngineering.ResetThread();
                }
                // Cancel is disabled once the definition exists, which leaves only Previous and
                // Next.
                _view.CancelEnabled = false;
                _view.PreviousEnabled = true;
                _view.NextEnabled = true;
                _view.ProcessText = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControlThirdStepFinished");
                _view.ProcessEnabled = true;

                // The reported step is whichever analysis type was chosen, matching the value
                // View_Next_Clicked stored in _currentStep.
                OnReverseEngineering_Step(this, new ReverseEngineeringProgressEventArgs(_view.ReverseEngineering.FieldAnalysisType));
            }
        }

        protected delegate void DelegateDataTypeAnalysisStepError();

        /// <summary>
        /// When data type analysis fails, navigation is locked with only Cancel enabled and the
        /// error text shown; _currentStep is left unchanged.
        /// </summary>
        private void DataTypeAnalysisStepError() {
            if (_view.InvokeMethodRequired) {
                _view.InvokeMethod(new DelegateDataTypeAnalysisStepError(DataTypeAnalysisStepError));
            } else {
                if (_reverseEngineering != null) {
                    _reverseEngineering.ResetThread();
                }

                _view.ProgressEnabled = false;
                _view.CancelEnabled = true;
                _view.PreviousEnabled = false;
                _view.NextEnabled = false;
                _view.ProcessText = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControlThirdStepError");
                _view.ProcessEnabled = true;
            }
        }

        protected delegate void DelegateMessageFlowsAnalysisStepFinished();

        /// <summary>
        /// Reuses the third-step finished text and sets MESSAGEFLOWSANALYSIS, so the following Next
        /// press goes to the done branch.
        /// </summary>
        private void MessageFlowsAnalysisStepFinished() {
            if (_view.InvokeMethodRequired) {
                _view.InvokeMethod(new DelegateMessageFlowsAnalysisStepFinished(MessageFlowsAnalysisStepFinished));
            } else {
                if (_view.ReverseEngineering != null) {
                    _reverseEngineering.ResetThread();
                }

                _currentStep = ReverseEngineeringStep.MESSAGEFLOWSANALYSIS;

                _view.PreviousEnabled = true;
                _view.NextEnabled = true;
                _view.ProcessText = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringProcessControlThirdStepFinished");
                _view.ProcessEnabled = true;

                OnReverseEngineering_Step(this, new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.MESSAGEFLOWSANALYSIS));
            }
        }

        protected delegate void DelegateSetProgress(bool progressEnabled, string progressHeaderStep, string progressHeaderTotal, string progress);

        /// <summary>
        /// The public progress setters can be called from any thread: each one moves to the UI
        /// thread and swallows failures, so reporting progress never throws to the caller.
        /// </summary>
        public void SetProgress(bool progressEnabled, string progressHeaderStep, string progressHeaderTotal, string progress) {
            try {
                if (_view.InvokeMethodRequired) {
                    _view.InvokeMethod(new DelegateSetProgress(SetProgress), progressEnabled, progressHeaderStep, progressHeaderTotal, progress);
                } else {
                    _view.ProgressEnabled = progressEnabled;
                    _view.UpdateProgressHeader(progressHeaderStep, progressHeaderTotal);
                    _view.Progress = progress;
                }
            } catch {
            }
        }

        protected delegate void DelegateSetProgressStepNames(List<string> stepNames);

        /// <summary>
        /// Replaces the whole list of progress step names shown by the view.
        /// </summary>
        public void SetProgress(List<string> stepNames) {
            try {
                if (_view.InvokeMethodRequired) {
                    _view.InvokeMethod(new DelegateSetProgressStepNames(SetProgress), stepNames);
                } else {
                    _view.ProgressStepNames = stepNames;
                }
            } catch {
            }
        }

        protected delegate void DelegateSetProgressElement(string progressElement, string progressElementPosition, int elementIndex, ProgressTrackerStepStatus status, string description, string descriptionPosition);

        /// <summary>
        /// A null element skips the element header update, but the step row at elementIndex is
        /// still updated with its status and description.
        /// </summary>
        public void SetProgress(string progressElement, string progressElementPosition, int elementIndex, ProgressTrackerStepStatus status, string description, string descriptionPosition) {
            try {
                if (_view.InvokeMethodRequired) {
                    _view.InvokeMethod(new DelegateSetProgressElement(SetProgress), progressElement, progressElementPosition, elementIndex, status, description, descriptionPosition);
                } else {
                    if (progressElement != null) { 
                        _view.UpdateProgressElement(progressElement, progressElementPosition);
                    }
                    _view.UpdateProgressStep(elementIndex, status, description, descriptionPosition);
                }
            } catch {
            }
        }

        protected delegate void DelegateAddStep(ProgressTrackerStepStatus status, string name);

        /// <summary>
        /// Appends one step with its initial status to the view's progress tracker.
        /// </summary>
        public void AddStep(ProgressTrackerStepStatus status, string name) {
            try {
                if (_view.InvokeMethodRequired) {
                    _view.InvokeMethod(new DelegateAddStep(AddStep), status, name);
                } else {
                    _view.AddStep(status, name);
                }
            } catch {
            }
        }

        private IReverseEngineeringProcessControlView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// Created anew by each DisplayData call with a non-null model and null before that, which
        /// is why most handlers check it before use.
        /// </summary>
        private ReverseEngineering _reverseEngineering;

        /// <summary>
        /// The wizard's position. DATATYPEANALYSIS and FIELDANALYSIS are never set directly; they
        /// come from the chosen FieldAnalysisType.
        /// </summary>
        private ReverseEngineeringStep _currentStep;
    }
}
