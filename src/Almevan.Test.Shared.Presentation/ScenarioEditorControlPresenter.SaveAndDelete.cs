/*
 * ScenarioEditorControlPresenter.cs
 */

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Test.BusinessObject;
using Almevan.Test.BusinessObject.Util;
using Almevan.Shared.Entity;

namespace Almevan.Test.Shared.Presentation
{
    public partial class ScenarioEditorControlPresenter : PresenterBase
    {
        #region event handlers
        /// <summary>
        /// Records an action-level execution step on the suite shown in the tree. The event's
        /// scenario and action are matched by Id rather than by reference, so the execution lands
        /// on the displayed instance. If the tree, the event's suite, scenario, action or execution
        /// is null, or the scenario Id isn't found, nothing happens. The Contains check stops a
        /// repeated step event from adding the same execution twice.
        /// </summary>
        private void TempExecutor_ActionExecutionStep(object sender, Test.BusinessObject.ActionExecutionEventArgs e)
        {
            try
            {
                var scenarioSuiteDefinition = _view.ScenarioSuiteTree != null ? _view.ScenarioSuiteTree.ScenarioSuite : null;
                if (scenarioSuiteDefinition != null && e.ScenarioSuiteDefinition != null && e.ScenarioDefinition != null && e.ActionDefinition != null && e.ActionExecution != null)
                {
                    var scenarioDefinition = scenarioSuiteDefinition.Scenarios.FirstOrDefault(entry => entry.Id == e.ScenarioDefinition.Id);
                    if (scenarioDefinition != null)
                    {
                        var actionDefinition = scenarioDefinition.Actions.FirstOrDefault(entry => entry.Id == e.ActionDefinition.Id);
                        if (actionDefinition != null)
                        {
                            if (!actionDefinition.ActionExecutions.Contains(e.ActionExecution))
                            {
                                actionDefinition.ActionExecutions.Add(e.ActionExecution);
                            }
                        }
                        // This runs whenever the scenario matched, even when the action Id was not
                        // found, in which case actionDefinition is null here.
                        ManageActionExecutionStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition);
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are reported through ManageException and not rethrown, so they never
                // propagate back into the executor that raised the event.
                ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// Task-level counterpart of the action handler, one level deeper. The displayed suite is
        /// searched by Id for the scenario, then the action, then the task, and the execution is
        /// added only if that task doesn't already contain it.
        /// </summary>
        private void TempExecutor_TaskExecutionStep(object sender, Test.BusinessObject.TaskExecutionEventArgs e)
        {
            try
            {
                var scenarioSuiteDefinition = _view.ScenarioSuiteTree != null ? _view.ScenarioSuiteTree.ScenarioSuite : null;
                if (scenarioSuiteDefinition != null && e.ScenarioSuiteDefinition != null && e.ScenarioDefinition != null && e.ActionDefinition != null && e.TaskDefinition != null && e.TaskExecution != null)
                {
                    var scenarioDefinition = scenarioSuiteDefinition.Scenarios.FirstOrDefault(entry => entry.Id == e.ScenarioDefinition.Id);
                    if (scenarioDefinition != null)
                    {
                        var actionDefinition = scenarioDefinition.Actions.FirstOrDefault(entry => entry.Id == e.ActionDefinition.Id);
                        if (actionDefinition != null)
                        {
                            var taskDefinition = actionDefinition.Tasks.FirstOrDefault(entry => entry.Id == e.TaskDefinition.Id);
                            if (taskDefinition != null)
                            {
                                if (!taskDefinition.TaskExecutions.Contains(e.TaskExecution))
                                {
                                    taskDefinition.TaskExecutions.Add(e.TaskExecution);
                                }
                            }
                            // This runs once the action matched, even when the task Id was not
                            // found, so taskDefinition may be null here.
                            ManageTaskExecutionsStep(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, taskDefinition);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }

        /// <summary>
        /// The presenter is unsubscribed and dropped first, so a later open has to create and wire
        /// a fresh one. The suite is marked changed only when the event carries a GeneratorsDetail.
        /// </summary>
        void GeneratorsDetailPresenter_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                if (_generatorsDetailPresenter != null)
                {
                    _generatorsDetailPresenter.Closed -= GeneratorsDetailPresenter_Closed;
                    _generatorsDetailPresenter = null;
                }

                if (e.GeneratorsDetail != null)
                {
                    // The lock result is not checked here, unlike in the environment handler, so
                    // the change status is set whether or not the lock was obtained.
                    TryLockScenarioSuiteDocument();
                    ProcessTabDetailVisibility();
                    SetScenarioSuiteChangeStatus(true);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the environment editor closing. A null Object leaves the suite untouched.
        /// </summary>
        void EnvironmentEditorPresenter_Closed(object sender, ObjectEventArgs<IEnumerable<DevelopmentEnvironment>> e)
        {
            try
            {
                if (_environmentEditorPresenter != null)
                {
                    _environmentEditorPresenter.Closed -= EnvironmentEditorPresenter_Closed;
                    _environmentEditorPresenter = null;
                }

                if (e.Object != null)
                {
                    // The edited environments are applied only when the document lock is obtained;
                    // otherwise they are dropped and the suite stays unchanged.
                    if (TryLockScenarioSuiteDocument())
                    {
                        UpdateEnvironments(e.Object);
                        ProcessTabDetailVisibility();
                        SetScenarioSuiteChangeStatus(true);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Raises the event only when it has subscribers; invoking a null event delegate would
        /// throw a NullReferenceException.
        /// </summary>
        protected void OnUpdateLibraryDocumentStatus_Required(object sender, UpdateLibraryDocumentStatusEventArgs e)
        {
            if (UpdateLibraryDocumentStatus_Required != null)
            {
                UpdateLibraryDocumentStatus_Required(sender, e);
            }
        }

        /// <summary>
        /// Same subscriber guard, forwarding the imported library document and package produced by
        /// a library save.
        /// </summary>
        protected void OnUpdateDocumentPackage_Required(object sender, UpdateDocumentPackageEventArgs e)
        {
            if (UpdateDocumentPackage_Required != null)
            {
                UpdateDocumentPackage_Required(sender, e);
            }
        }

        /// <summary>
        /// Forwards the log selection unchanged to whoever listens for profile-definition requests.
        /// </summary>
        protected void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            if (ShowProfileDefinition_Clicked != null)
            {
                ShowProfileDefinition_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Raises Closed with the caller's sender and arguments, guarded against having no
        /// subscribers.
        /// </summary>
        protected void OnClosed(object sender, EventArgs e)
        {
            if (Closed != null)
            {
                Closed(sender, e);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Shuts down the current executor and detaches both handler sets, the
        /// ScenarioSuiteExecutor_ ones and the TempExecutor_ ones, from each of the four step
        /// events. In C#, removing a handler that was never attached does nothing, so this works
        /// whichever set was subscribed. The field is cleared afterwards so the next run starts
        /// with a new executor. A null field makes the call a no-op.
        /// </summary>
        private void ClearExecutor()
        {
            if (_executor != null)
            {
                _executor.CloseExecutor();
                _executor.ShowCheckListValidationNeeded -= ScenarioSuiteExecutor_ShowCheckListValidationNeeded;

                _executor.ScenarioSuiteExecutionStep -= ScenarioSuiteExecutor_ScenarioSuiteExecutionStep;
                _executor.ScenarioSuiteExecutionStep -= TempExecutor_ScenarioSuiteExecutionStep;
                
                _executor.ScenarioExecutionStep -= ScenarioSuiteExecutor_ScenarioExecutionStep;
                _executor.ScenarioExecutionStep -= TempExecutor_ScenarioExecutionStep;

                _executor.ActionExecutionStep -= ScenarioSuiteExecutor_ActionExecutionStep;
                _executor.ActionExecutionStep -= TempExecutor_ActionExecutionStep;
                
                _executor.TaskExecutionStep -= ScenarioSuiteExecutor_TaskExecutionStep;
                _executor.TaskExecutionStep -= TempExecutor_TaskExecutionStep;

                _executor = null;
            }
        }

        /// <summary>
        /// Clears the static running-element state held by RunningElementModel.
        /// </summary>
        private void ResetProcessedElements()
        {
            RunningElementModel.ClearRunningElements();
        }

        /// <summary>
        /// The wait icon is hidden before the fatal error is shown, so the busy indicator doesn't
        /// stay visible behind the dialog.
        /// </summary>
        private void ShowInvalidFileException()
        {
            _view.HideWaitIcon();
            var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlPresenterLoadingXmlExceptionError");
            var message = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlPresenterLoadingXmlExceptionError");
            _view.ShowError(new ErrorMessage(ErrorType.Fatal, title, message, null));
        }

        /// <summary>
        /// Adds the entry to the scenario-suite recent-files list for the current library path. A
        /// GenericException becomes a warning, so a failure here doesn't turn a successful save
        /// into an error.
        /// </summary>
        private void AddRecentFile(OpenSaveEntry openSaveEntry)
        {
            try
            {
                RecentlyOpenedFiles.AddRecentFile(Almevan.Shared.DocumentPackageType.ScenarioSuite, openSaveEntry, Almevan.ServerAdapter.Adapter.Instance.CurrentLibraryPath);
            }
            catch (GenericException ex)
            {
                _view.ShowWarning(new WarningMessage(ex.Title, ex.Message));
            }
        }

        /// <summary>
        /// Unlike AddRecentFile, there is no catch here, so any exception reaches the caller.
        /// </summary>
        private void RemoveRecentFile(OpenSaveEntry openSaveEntry)
        {
            RecentlyOpenedFiles.RemoveRecentFile(Almevan.Shared.DocumentPackageType.ScenarioSuite, openSaveEntry, Almevan.ServerAdapter.Adapter.Instance.CurrentLibraryPath);
        }

        /// <summary>
        /// While a run is in progress, task creation is refused with a warning. Otherwise the task
        /// goes to AddNewTask with null as its second argument, and any failure is routed to
        /// ManageException.
        /// </summary>
        private void AddTask(TreeNode actionNode, TestElementType taskType)
        {
            try
            {
                if (IsRunning)
                {
                    var warningMessageTitle = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var warningMessageContent = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(warningMessageTitle, warningMessageContent));
                }
                else
                {
                    AddNewTask(actionNode, null, taskType);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Chooses a network connection id for a new inbound task in the action. Actions that are
        /// null or have no tasks get the default. If no inbound task uses the default yet, either
        /// by flag or by a similar id, the default is returned. Otherwise the first configured
        /// connection is taken that is neither similar to the default nor similar to one used by an
        /// inbound task not on the default. Example: connections A (default), B and C; one inbound
        /// task uses the default, another uses B; A and B are skipped, so C is returned.
        /// </summary>
        private string GetAvailableInboundNetworkConnectionId(ActionDefinition action, string defaultConnectionId)
        {
            if (action != null && action.ContainsTask)
            {
                var networkConnections = ApplicationContext.Instance.CommonSettings.NetworkConnections;

                // Use the default connection when no inbound task uses it yet
                if (!action.Tasks.Any(entry => entry is InboundMessageTaskDefinition && (((InboundMessageTaskDefinition)entry).UseDefaultConnection || NetworkConnection.IsNetworkConnectionSimilar(networkConnections, ((InboundMessageTaskDefinition)entry).NetworkConnectionId, defaultConnectionId))))
                {
                    return defaultConnectionId;
                }

                // Try to find a network connection that are not use yet.
                var availableConnection = networkConnections.FirstOrDefault(networkConnection => !NetworkConnection.IsNetworkConnectionSimilar(networkConnections, networkConnection.Id, defaultConnectionId) && !action.Tasks.Any(task => task is InboundMessageTaskDefinition && !((InboundMessageTaskDefinition)task).UseDefaultConnection && NetworkConnection.IsNetworkConnectionSimilar(networkConnections, ((InboundMessageTaskDefinition)task).NetworkConnectionId, networkConnection.Id)));

                // This is null when every configured connection is either similar to the default
                // or already taken by an inbound task.
                return availableConnection?.Id;
            }
            else
            {
                return defaultConnectionId;
            }
        }

        /// <summary>
        /// Removes a scenario, action or task from both the model and the tree. Nothing happens in
        /// read-only mode, for a null node or tag, or when no tree is loaded. With
        /// askBeforeDeletion false the element is removed without any confirmation. Only the three
        /// node kinds tested below are handled; any other node leaves the suite untouched.
        /// </summary>
        private void DeleteNode(TreeNode node, bool askBeforeDeletion)
        {
            try
            {
                if (!Context.Instance.IsReadOnly && node != null && node.Tag != null && _view.ScenarioSuiteTree != null)
                {
                    // The lock result is not checked, so the deletion goes ahead whether or not
                    // the lock was obtained.
                    TryLockScenarioSuiteDocument();

                    bool isRemoved = false;
                    var scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
                    if (TreeViewModel.IsScenarioNode(node))
                    {
                        var scenario = node.Tag as ScenarioDefinition;
                        if (!askBeforeDeletion || CheckForDeletion(scenarioSuite, scenario))
                        {
                            scenarioSuite.Scenarios.Remove(scenario);
                            _view.ScenarioSuiteTree.ScenarioSuiteMainNode.Nodes.Remove(node);

                            // The remaining scenarios' sequence is reset after the removal so that
                            // it no longer counts the removed entry.
                            scenarioSuite.ResetChildrenSequence(false);

                            isRemoved = true;
                        }
                    }
                    else if (TreeViewModel.IsActionNode(node))
                    {
                        var action = node.Tag as ActionDefinition;
                        ScenarioDefinition scenario;
                        // The tag holds only the action, so its parent scenario is looked up
                        // through the suite and then its tree node is found for the removal below.
                        ActionDefinition.FindActionParent(action, out scenario, scenarioSuite);
                        var scenarioNode = _view.ScenarioSuiteTree.FindNodeInTree<ScenarioDefinition>(scenario);
                        // Delete action
                        if (!askBeforeDeletion || CheckForDeletion(scenarioSuite, scenario, action))
                        {
                            scenario.Actions.Remove(action);
                            scenarioNode.Nodes.Remove(node);

                            scenario.ResetChildrenSequence(false);

                            isRemoved = true;
                        }
                    }
                    else if (TreeViewModel.IsTaskNode(node))
                    {
                        var task = node.Tag as BaseTaskDefinition;
                        ScenarioDefinition scenario;
                        ActionDefinition action;
                        // A task's action and scenario are both resolved from the suite; the
                        // scenario is needed to build the task path for the confirmation check.
                        BaseTaskDefinition.FindTaskParent(task, out action, out scenario, scenarioSuite);
                        var actionNode = _view.ScenarioSuiteTree.FindNodeInTree<ActionDefinition>(action);
                        // Delete task
                        if (!askBeforeDeletion || CheckForDeletion(scenarioSuite, scenario, action, task))
                        {
                            action.Tasks.Remove(task);
                            actionNode.Nodes.Remove(node);

                            // This is called with no argument, unlike the suite- and
                            // scenario-level resets above.
                            action.ResetChildrenSequence();

                            isRemoved = true;
                        }
                    }

                    // The change status and source-tree refresh happen only after an actual
                    // removal. Tab visibility is recomputed even when the user declined.
                    if (isRemoved)
                    {
                        SetScenarioSuiteChangeStatus(true);
                        RefreshSuiteSourceTree();
                    }
                    ProcessTabDetailVisibility();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Confirms deleting a scenario. If any function call in the suite references the task path
        /// built from the scenario name, a specific question about that reference is asked;
        /// otherwise the generic delete question is used. Either way, only Yes returns true.
        /// </summary>
        private bool CheckForDeletion(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario)
        {
            // Check if task paths are used in the function calls
            var taskPath = FunctionCaller.GetTaskPath(scenario.Name);
            if (FindTaskPathInFunctionCaller(scenarioSuite, taskPath))
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControl_DeleteScenarioWithFunctionCaller");
                var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_DeleteScenarioWithFunctionCaller"), scenario.Name);
                return _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
            }
            return AskForDeletion(scenario.Name);
        }
        /// <summary>
        /// Action-level variant: the task path is built from the scenario and action names, and the
        /// action name appears in the question.
        /// </summary>
        private bool CheckForDeletion(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario, ActionDefinition action)
        {
            // Check if task paths are used in the function calls
            var taskPath = FunctionCaller.GetTaskPath(scenario.Name, action.Name);
            if (FindTaskPathInFunctionCaller(scenarioSuite, taskPath))
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControl_DeleteActionWithFunctionCaller");
                var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_DeleteActionWithFunctionCaller"), action.Name);
                return _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
            }
            return AskForDeletion(action.Name);
        }
        /// <summary>
        /// Task-level variant: the path includes the scenario, action and task names, so only
        /// references to this exact task trigger the specific warning.
        /// </summary>
        private bool CheckForDeletion(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario, ActionDefinition action, BaseTaskDefinition task)
        {
            // Check if task paths are used in the function calls
            var taskPath = FunctionCaller.GetTaskPath(scenario.Name, action.Name, task.Name);
            if (FindTaskPathInFunctionCaller(scenarioSuite, taskPath))
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControl_DeleteTaskWithFunctionCaller");
                var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_DeleteTaskWithFunctionCaller"), task.Name);
                return _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
            }
            return AskForDeletion(task.Name);
        }

        /// <summary>
        /// Generic confirmation with the element name placed into the message. Only Yes and No are
        /// offered, and anything but Yes counts as a refusal.
        /// </summary>
        private bool AskForDeletion(string elementName)
        {
            var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlDeleteElementQuestion");
            var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlDeleteElementQuestion"), elementName);
            return _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
        }

        /// <summary>
        /// Builds the documentation model for whatever element the node's tag holds: suite,
        /// scenario, action or task. It is read-only when the context is read-only or a run is in
        /// progress. A null node or an unrecognised tag yields null.
        /// </summary>
        private DocumentationDetailModel GetDocumentationDetailModelFromNode(TreeNode node)
        {
            var isReadOnly = Context.Instance.IsReadOnly || IsRunning;
            if (node != null)
            {
                if (node.Tag is ScenarioSuiteDefinition)
                {
                    return new DocumentationDetailModel((ScenarioSuiteDefinition)node.Tag, isReadOnly);
                }
                if (node.Tag is ScenarioDefinition)
                {
                    return new DocumentationDetailModel((ScenarioDefinition)node.Tag, isReadOnly);
                }
                if (node.Tag is ActionDefinition)
                {
                    return new DocumentationDetailModel((ActionDefinition)node.Tag, isReadOnly);
                }
                if (node.Tag is BaseTaskDefinition)
                {
                    return new DocumentationDetailModel((BaseTaskDefinition)node.Tag, isReadOnly);
                }
            }
            return null;
        }

        /// <summary>
        /// The node must not be null. A tag that doesn't implement IConfigurationDetail passes null
        /// into the model.
        /// </summary>
        private ConfigurationDetailModel GetConfigurationDetailModelFromNode(TreeNode node)
        {
            return new ConfigurationDetailModel(node.Tag as IConfigurationDetail, Context.Instance.IsReadOnly || IsRunning);
        }

        /// <summary>
        /// The first time a task's model is requested, the task gets a disabled default
        /// fake-execution script, so the model always has a script to show. This changes the task
        /// itself without setting the change status. A null node or a non-task tag yields null.
        /// </summary>
        private FakeExecutionDetailModel GetFakeExecutionDetailModelFromNode(TreeNode node)
        {
            var task = node?.Tag as BaseTaskDefinition;
            if (task != null)
            {
                if (task.FakeExecution == null)
                {
                    task.FakeExecution = new JsScript() { Enabled = false, Script = "callback(`fake result`);" };
                }
                return new FakeExecutionDetailModel(task)
                {
                    IsReadOnly = Context.Instance.IsReadOnly || IsRunning,
                    ScenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite
                };
            }
            return null;
        }

        /// <summary>
        /// Only task tags produce a model; it carries the whole displayed suite along with the
        /// usual read-only rule.
        /// </summary>
        private ValidationDefinitionDetailModel GetValidationDetailModelFromNode(TreeNode node)
        {
            if (node != null && node.Tag != null && node.Tag is BaseTaskDefinition)
            {
                return new ValidationDefinitionDetailModel((BaseTaskDefinition)node.Tag)
                {
                    ScenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite,
                    IsReadOnly = Context.Instance.IsReadOnly || IsRunning
                };
            }
            return null;
        }

        /// <summary>
        /// Same tag dispatch as the documentation builder, but with no read-only flag; null for a
        /// null node or an unrecognised tag.
        /// </summary>
        private ExecutionDetailModel GetExecutionDetailModelFromNode(TreeNode node)
        {
            if (node != null)
            {
                if (node.Tag is ScenarioSuiteDefinition)
                {
                    return new ExecutionDetailModel((ScenarioSuiteDefinition)node.Tag);
                }
                if (node.Tag is ScenarioDefinition)
                {
                    return new ExecutionDetailModel((ScenarioDefinition)node.Tag);
                }
                if (node.Tag is ActionDefinition)
                {
                    return new ExecutionDetailModel((ActionDefinition)node.Tag);
                }
                if (node.Tag is BaseTaskDefinition)
                {
                    return new ExecutionDetailModel((BaseTaskDefinition)node.Tag);
                }
            }
            return null;
        }

        /// <summary>
        /// This returns an empty TaskTypeModel rather than null unless the node is a task whose
        /// parent node holds an action, so callers always get an object back.
        /// </summary>
        private TaskTypeModel GetTaskTypeModelFromNode(TreeNode node)
        {
            var taskType = new TaskTypeModel();
            if (node != null && node.Tag != null && node.Tag is BaseTaskDefinition && node.Parent != null && node.Parent.Tag is ActionDefinition)
            {
                taskType = new TaskTypeModel(node.Tag as BaseTaskDefinition, node.Parent.Tag as ActionDefinition, _view.ScenarioSuiteTree.ScenarioSuite, Context.Instance.IsReadOnly || IsRunning);
            }
            return taskType;
        }

        /// <summary>
        /// Goes through Save As when there is no current file, or when its library document exists
        /// and is read-only or locked by someone else, so the user picks a new destination.
        /// Otherwise it saves in place.
        /// </summary>
        private bool SaveScenarioSuite()
        {
            if (_currentScenarioSuiteFile == null || (_currentScenarioSuiteFile.LibraryExists && _currentScenarioSuiteFile.LibraryFile.Exists && LibraryDocumentUtil.IsReadOnlyOrLockedByOther(_currentScenarioSuiteFile.LibraryFile.LibraryDocument)))
            {
                return SaveAs();
            }
            else
            {
                return SaveScenarioSuite(_currentScenarioSuiteFile);
            }
        }

        /// <summary>
        /// Suggests a file name from the suite name, or a generated new name if the suite name is
        /// empty, and appends the default extension when the name has none. Example: the name
        /// Admission has an empty extension, so the proposal becomes Admission followed by a dot
        /// and the default extension. The folder is _defaultFolder if set, else the current file's
        /// library folder, else null.
        /// </summary>
        private bool SaveAs()
        {
            var title = ResourceUtil.GetResource(_resourceManager, "ttlSaveSuiteDialog");
            var initialFileInfo = new System.IO.FileInfo(string.IsNullOrEmpty(_view.ScenarioSuiteTree.ScenarioSuite.Name) ? DocumentPackageTypeUtil.GetNewFileName(Almevan.Shared.DocumentPackageType.ScenarioSuite) : _view.ScenarioSuiteTree.ScenarioSuite.Name);
            var initialFileName = !string.IsNullOrEmpty(initialFileInfo.Extension) ? initialFileInfo.Name : string.Format("{0}.{1}", initialFileInfo.Name, DocumentPackageTypeUtil.GetDefaultExtension(Almevan.Shared.DocumentPackageType.ScenarioSuite));
            var containerFolder = _defaultFolder != null ? _defaultFolder : _currentScenarioSuiteFile != null && _currentScenarioSuiteFile.LibraryExists ? _currentScenarioSuiteFile.LibraryFile.LibraryFolder : null;
            var openSaveItemModel = new OpenSaveLibraryItemModel() { Title = title, Filter = Almevan.Shared.DocumentPackageType.ScenarioSuite, FileName = initialFileName, SelectedLibraryFolder = containerFolder };

            var dialogResult = _view.ShowSaveDialog(openSaveItemModel);
            if (dialogResult != null && !string.IsNullOrEmpty(dialogResult.LocalFullName))
            {
                // The current file is switched before saving, so even if this save fails, the next
                // plain Save targets the newly chosen entry.
                _currentScenarioSuiteFile = dialogResult.SaveEntry;
                return SaveScenarioSuite(dialogResult.SaveEntry);
            }

            return false;
        }

        /// <summary>
        /// Writes the suite to the local path and, for library entries, imports or replaces the
        /// library document. It returns true only after the whole sequence succeeds. A document
        /// locked by someone else, a failed lock or an exception all return false.
        /// </summary>
        private bool SaveScenarioSuite(OpenSaveEntry saveEntry)
        {
            try
            {
                if (!Context.Instance.IsReadOnly && !string.IsNullOrEmpty(saveEntry.LocalFullName) && _view.ScenarioSuiteTree != null && _view.ScenarioSuiteTree.ScenarioSuite != null && saveEntry != null)
                {
                    // A lock held by someone else only produces a warning naming the lock owner;
                    // nothing is written.
                    if (saveEntry.LibraryExists && saveEntry.LibraryFile.Exists && LibraryDocumentUtil.IsLockedByOther(saveEntry.LibraryFile.LibraryDocument))
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlDocumentLockedWarning");
                        string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlDocumentLockedWarning"), saveEntry.LibraryFile.LibraryDocument.LockOwner);

                        _view.ShowWarning(new WarningMessage(title, message));
                    }
                    else if (TryLockScenarioSuiteDocument())
                    {
                        _view.ShowSavingIcon();

                        // The child sequence is reset with true just before serialising, so the
                        // saved order matches the tree.
                        _view.ScenarioSuiteTree.ScenarioSuite.ResetChildrenSequence(true);
                        ScenarioSuiteUtil.SaveScenarioSuite(saveEntry.LocalFullName, _view.ScenarioSuiteTree.ScenarioSuite);

                        if (saveEntry.UseLibrary)
                        {
                            object actualDocument;
                            // The call returns the library document and, through the out
                            // parameter, the stored document. The latter is passed on as a
                            // DocumentPackage, or as null if it isn't one.
                            var importedLibraryDocument = DocumentLibraryUtil.Instance.ImportOrReplaceDocument(saveEntry, out actualDocument);
                            _view.UpdateFileNameHeader(saveEntry.DisplayName);
                            OnUpdateDocumentPackage_Required(this, new UpdateDocumentPackageEventArgs(importedLibraryDocument, actualDocument as DocumentPackage));
                        }

                        _view.HideSavingIcon();
                        _view.SaveAsEnabled = true;
                        _view.SaveEnabled = true;
                        AddRecentFile(saveEntry);
                        _view.UpdateFileNameHeader(saveEntry.DisplayName);
                        // The changed flag is cleared last, so any failure earlier in this block
                        // leaves the suite marked as modified.
                        SetScenarioSuiteChangeStatus(false);
                        return true;
                    }
                }
            }
            catch (GenericException ex)
            {
                // The saving icon is hidden in both catch paths, so an error never leaves it
                // showing.
                _view.HideSavingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Fatal, ex.Title, ex.Message, null));
            }
            catch (Exception ex)
            {
                _view.HideSavingIcon();
                ManageException(ErrorType.Error, ex);
            }
            return false;
        }

        /// <summary>
        /// Returns true when closing may proceed: the suite is unchanged, the user answered No and
        /// discards the changes, or answered Yes and the save succeeded. Cancel, or a Save As
        /// dialog dismissed without a file, returns false and keeps the editor open.
        /// </summary>
        private bool ConfirmClose()
        {
            bool result = true;
            if (_view.ScenarioSuiteTree.IsScenarioSuiteChanged)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlCloseWithoutSaving");
                string message = ResourceUtil.GetResource(_resourceManager, "lblCloseWithoutSaving");

                DialogResult dialogResult = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel));

                if (dialogResult == DialogResult.Cancel)
                {
                    result = false;
                }
                if (dialogResult == DialogResult.Yes)
                {
                    result = SaveScenarioSuite();
                }
            }
            return result;
        }
        #endregion
    }
}
