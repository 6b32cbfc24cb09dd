/*
 * Handles the scenario editor's tree events and context-menu commands: label renames,
 * drag-and-drop moves, cut/copy/paste, delete, clearing results, starting and stopping execution,
 * fake-execution toggles, and opening the variables, environments, destination-selector and export
 * dialogs. Most editing handlers follow the same order: refuse with a warning while a run is in
 * progress, skip when the context is read-only, call TryLockScenarioSuiteDocument, change the
 * model, then refresh the tree or tab visibility. They share the suite held by
 * _view.ScenarioSuiteTree, the _runningThread and _executor of the current run, and the child
 * presenter fields. Nearly every handler sends exceptions to ManageException so a failure does not
 * escape into the WinForms event loop.
 */
using System;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.Entity;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using System.Threading;
using Exception = System.Exception;
using Application = System.Windows.Forms.Application;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Test.Shared.Presentation
{
    public partial class ScenarioEditorControlPresenter : PresenterBase
    {
        /// <summary>
        /// Completes an in-place rename that the user started, either from the tree itself or from
        /// the Rename menu command below, which only calls BeginEdit.
        /// </summary>
        private void View_SuiteSource_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else if (!Context.Instance.IsReadOnly && e.Node != null && e.Node.Tag != null && e.Label != null )
                {
                    TryLockScenarioSuiteDocument();

                    // An empty name is refused: CancelEdit puts back the old text and BeginEdit
                    // reopens the editor, so the user stays in edit mode until a name is given or
                    // the edit is abandoned.
                    if (e.Label.Length == 0)
                    {
                        e.CancelEdit = true;
                        e.Node.BeginEdit();
                    }
                    else
                    {
                        // A double quote is the only character refused here, for example "Login
                        // "A"" is rejected and the editor reopens; any other text goes on to the
                        // rename below.
                        if (e.Label.Contains('"'))
                        {
                            var title = ResourceUtil.GetResource(_resourceManager, "ttlTestItem_RenameWithIllegalCharacters");
                            var message = ResourceUtil.GetResource(_resourceManager, "lblTestItem_RenameWithIllegalCharacters");
                            _view.ShowWarning(new WarningMessage(title, message));
                            e.CancelEdit = true;
                            e.Node.BeginEdit();
                        }
                        else
                        {
                            // A suite rename is applied directly and is never refused, while
                            // scenario, action and task renames go through helpers whose false
                            // result sets CancelEdit so the node text reverts.
                            if (e.Node.Tag is ScenarioSuiteDefinition scenarioSuiteDefinition)
                            {
                                scenarioSuiteDefinition.Name = e.Label;
                            }
                            else if (e.Node.Tag is ScenarioDefinition)
                            {
                                ScenarioSuiteDefinition scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
                                ScenarioDefinition scenarioDefinition = e.Node.Tag as ScenarioDefinition;
                                e.CancelEdit = !RenameScenario(scenarioSuite, scenarioDefinition, e.Label);
                            }
                            else if (e.Node.Tag is ActionDefinition)
                            {
                                ScenarioSuiteDefinition scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
                                ActionDefinition actionDefinition = e.Node.Tag as ActionDefinition;
                                ScenarioDefinition scenarioParent;
                                // An action's name is checked against its parent scenario, so the
                                // parent is looked up in the current suite before the rename
                                // helper runs.
                                ActionDefinition.FindActionParent(actionDefinition,
                                    out scenarioParent,
                                    scenarioSuite);
                                e.CancelEdit = !RenameAction(scenarioSuite, scenarioParent, actionDefinition, e.Label);
                            }
                            else if (e.Node.Tag is BaseTaskDefinition)
                            {
                                ScenarioSuiteDefinition scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
                                BaseTaskDefinition baseTaskDefinition = e.Node.Tag as BaseTaskDefinition;
                                ScenarioDefinition scenarioParent;
                                ActionDefinition actionParent;
                                // A task needs both its parent action and its parent scenario, and
                                // both are found through the suite before RenameTask is called.
                                BaseTaskDefinition.FindTaskParent(baseTaskDefinition,
                                    out actionParent,
                                    out scenarioParent,
                                    scenarioSuite);
                                e.CancelEdit = !RenameTask(scenarioSuite,
                                    scenarioParent,
                                    actionParent,
                                    baseTaskDefinition,
                                    e.Label);
                            }

                            // Reached for every label that passed the checks above, even when a
                            // rename helper returned false, so the suite is marked changed and the
                            // detail tabs are re-evaluated.
                            SetScenarioSuiteChangeStatus(true);
                            ProcessTabDetailVisibility();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Moves a scenario, action or task inside the suite tree; the drop target is the view's
        /// currently selected node, not a position read from the drag arguments.
        /// </summary>
        private void View_SuiteSource_DragDrop(object sender, ScenarioSuiteNodeDragEventArgs e)
        {
            try
            {
                TreeNode draggedNode = (TreeNode)e.DragEventArgs.Data.GetData(typeof(TreeNode));
                TreeNode destinationNode = _view.SelectedSuiteSourceNode;

                // A node dropped on itself is ignored, as is data that does not carry a TreeNode
                // with a Tag, since the Tag holds the model object being moved.
                if (!Context.Instance.IsReadOnly && draggedNode != null && draggedNode.Tag != null && destinationNode != draggedNode)
                {
                    TryLockScenarioSuiteDocument();

                    // The root suite node has no Parent, so it can never be dragged.
                    if (draggedNode.Parent != null)
                    {
                        if (IsRunning)
                        {
                            var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                            var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                            _view.ShowWarning(new WarningMessage(title, message));
                        }
                        else
                        {
                            var scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
                            // Only drops onto the same level or the level above are handled: a
                            // scenario onto a scenario or the suite, an action onto an action or a
                            // scenario, a task onto a task or an action. Any other pairing changes
                            // nothing.
                            if (TreeViewModel.IsScenarioNode(draggedNode) &&
                                (TreeViewModel.IsScenarioNode(destinationNode) ||
                                 TreeViewModel.IsScenarioSuiteNode(destinationNode)))
                            {
                                DragScenario(draggedNode, destinationNode, e);
                            }
                            else if (TreeViewModel.IsActionNode(draggedNode) &&
                                     (TreeViewModel.IsActionNode(destinationNode) ||
                                      TreeViewModel.IsScenarioNode(destinationNode)))
                            {
                                DragAction(draggedNode, destinationNode, e);
                            }
                            else if (TreeViewModel.IsTaskNode(draggedNode) &&
                                     (TreeViewModel.IsTaskNode(destinationNode) ||
                                      TreeViewModel.IsActionNode(destinationNode)))
                            {
                                DragTask(draggedNode, destinationNode, e);
                            }
                        }

                        ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Opens a suite from the recent-files list after the user agrees to close the current one,
        /// and the current suite is closed before the lookup.
        /// </summary>
        private void View_OpenRecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                if (ConfirmClose())
                {
                    CloseScenarioSuite();
                    _view.ShowLoadingIcon();

                    bool scFound = false;
                    // The menu entry carries the file name as a string; a null or empty value
                    // skips the lookup and goes to the not-found warning.
                    var valueString = e.Object as string;
                    if (!string.IsNullOrEmpty(valueString))
                    {
                        var openSaveEntry = ServerAdapter.DocumentLibraryUtil.GetOpenSaveEntryFromFileName(valueString);
                        if (openSaveEntry != null)
                        {
                            OpenSuite(openSaveEntry);
                            scFound = true;
                        }
                    }
                    // The loading icon is hidden before any warning appears, so the message box is
                    // not shown over the loading indicator.
                    _view.HideLoadingIcon();

                    if (!scFound)
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, "ttlOpenGapAnalysisFileDocumentNotFoundWarning");
                        var message = ResourceUtil.GetResource(_resourceManager, "lblOpenGapAnalysisFileDocumentNotFoundWarning");
                        _view.ShowWarning(new WarningMessage(title, message));

                        // An entry that could not be resolved is removed from the recent list so
                        // it is not offered again.
                        RemoveRecentFile(valueString);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void View_TabDetail_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // No node is selected while a suite is closed (the tree cleared): nothing to remember.
                if (_view.ScenarioSuiteTree != null && _view.SelectedSuiteSourceNode != null)
                {
                    TreeNode selectedSuiteSourceNode = _view.SelectedSuiteSourceNode;
                    // Remembers, for each tree node, which detail tab was last chosen; the
                    // dictionary is keyed by the TreeNode instance and an entry is created on
                    // first use.
                    if (!_tabSelection.ContainsKey(selectedSuiteSourceNode))
                    {
                        _tabSelection[selectedSuiteSourceNode] = new TabSelection();
                    }
                    _tabSelection[selectedSuiteSourceNode].ScenarioEditorTab = _view.SelectedTabDetail;

                    DisplayScenarioEditorTabData(_view.SelectedTabDetail, selectedSuiteSourceNode);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Fills the context menu for the clicked node by sending it to the handler for its element
        /// kind; a node with no element type, or a kind not listed, gets no entries.
        /// </summary>
        private void View_Actions_Needed(object sender, ScenarioSuiteActionsNeededEventArgs e)
        {
            try
            {
                TestElementType? tetelementType = GetElementType(e.SelectedNode);
                if (tetelementType.HasValue)
                {
                    switch (tetelementType.Value)
                    {
                        case TestElementType.ScenarioSuite:
                            ManageScenarioSuiteActionsNeeded(e);
                            break;
                        case TestElementType.Scenario:
                            ManageScenarioActionsNeeded(e);
                            break;
                        case TestElementType.Action:
                            ManageActionActionsNeeded(e);
                            break;
                        // All nine task kinds share one menu builder.
                        case TestElementType.OutboundHL7Task:
                        case TestElementType.OutboundHL7FileTask:
                        case TestElementType.InboundHL7Task:
                        case TestElementType.SQLQueryTask:
                        case TestElementType.ManualTask:
                        case TestElementType.CommandLineTask:
                        case TestElementType.HL7FileReaderTask:
                        case TestElementType.WebServiceTask:
                        case TestElementType.JavascriptTask:
                            ManageTaskActionsNeeded(e);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void View_EditVariable_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The variables editor opens read-only when the context is read-only or a run is
                // in progress.
                var generatorsDetailModel = new GeneratorsDetailModel(_view.ScenarioSuiteTree.ScenarioSuite, Context.Instance.IsReadOnly || IsRunning);
                // Only one variables editor is shown at a time: while _generatorsDetailPresenter
                // is set, later clicks build a model but display nothing new.
                if (_generatorsDetailPresenter == null)
                {
                    _generatorsDetailPresenter = _view.ShowVariablesDetail(generatorsDetailModel);
                    _generatorsDetailPresenter.Closed += GeneratorsDetailPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void View_EditEnvironments_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Uses the suite's own environments when it has any, otherwise the list returned
                // by GetDefaultEnvironments.
                var environmentEditorModel = new EnvironmentEditorControlModel(_view.ScenarioSuiteTree.ScenarioSuite.ContainsEnvironment ? _view.ScenarioSuiteTree.ScenarioSuite.Environments : GetDefaultEnvironments());

                // The editor presenter is created once and reused, but DisplayData runs on every
                // click, so an editor that is already open is reloaded with the current
                // environments.
                if (_environmentEditorPresenter == null)
                {
                    _environmentEditorPresenter = _view.ShowEnvironmentEditorControl();
                    _environmentEditorPresenter.Closed += EnvironmentEditorPresenter_Closed;
                }

                _environmentEditorPresenter.DisplayData(environmentEditorModel);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Connection changes come from the server adapter; the status update is wrapped so an
        /// error there is reported instead of thrown back into the adapter.
        /// </summary>
        private void Adapter_ConnectionStatusChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateConnectionStatus();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Unlike the other handlers this one has no try/catch. If e.Object is not a
        /// DevelopmentEnvironment, the active environment becomes null.
        /// </summary>
        public void View_ActiveEnvironment_ValueChanged(object sender, ObjectEventArgs e)
        {
            DevelopmentEnvironment newActiveEnvironment = e.Object as DevelopmentEnvironment;
            _view.ScenarioSuiteTree.ScenarioSuite.ActiveEnvironment = newActiveEnvironment;
            // The active environment is set before SetActiveEnvironmentInVariables is called.
            _view.ScenarioSuiteTree.ScenarioSuite.SetActiveEnvironmentInVariables();
        }

        /// <summary>
        /// A null second argument to AddNewScenario gives a blank scenario, where the message-flow
        /// path below goes through the destination selector instead.
        /// </summary>
        private void NewScenarioBlank(MenuEntryEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else
                {
                    AddNewScenario(e.MenuEntry.Value as TreeNode, null);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Only opens the destination selector; the scenario is built later in
        /// DestinationSelectorPresenter_Closed, and this path has no running or read-only check of
        /// its own.
        /// </summary>
        private void NewScenarioFromMessageFlow(MenuEntryEventArgs e)
        {
            try
            {
                _destinationSelectorPresenter = _view.ShowDestinationSelectorControl();
                _destinationSelectorPresenter.Closed += DestinationSelectorPresenter_Closed;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Cut is a copy to the clipboard marked as a cut, followed by removal of the node. The
        /// root suite node cannot be cut.
        /// </summary>
        private void Cut(MenuEntryEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else
                {
                    TreeNode sourceToCut = e.MenuEntry.Value as TreeNode;
                    if (!Context.Instance.IsReadOnly && _view.ScenarioSuiteTree != null && sourceToCut != null && !TreeViewModel.IsScenarioSuiteNode(sourceToCut))
                    {
                        TryLockScenarioSuiteDocument();

                        // The node goes to the clipboard before it is deleted, so its content is
                        // captured while it still exists in the tree.
                        SendNodeToClipboard(sourceToCut, true);
                        // Cut passes false to DeleteNode, where the Delete command passes true.
                        DeleteNode(sourceToCut, false);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Copy does not modify the suite, so unlike Cut it does not check for a running execution
        /// or read-only mode and takes no document lock.
        /// </summary>
        private void Copy(MenuEntryEventArgs e)
        {
            try
            {
                TreeNode sourceToCopy = e.MenuEntry.Value as TreeNode;
                if (_view.ScenarioSuiteTree != null && sourceToCopy != null && !TreeViewModel.IsScenarioSuiteNode(sourceToCopy))
                {
                    SendNodeToClipboard(sourceToCopy, false);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void Paste(MenuEntryEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else
                {
                    // The menu entry carries a PasteArgs holding both the target node and the
                    // object already read from the clipboard, so nothing is inserted unless both
                    // are present.
                    PasteArgs pasteArgs = e.MenuEntry.Value as PasteArgs;
                    if (pasteArgs != null && !Context.Instance.IsReadOnly && _view.ScenarioSuiteTree != null && pasteArgs.SelectedNode != null && pasteArgs.ObjectFromClipboard != null)
                    {
                        TryLockScenarioSuiteDocument();

                        InsertNodeFromClipboard(pasteArgs.SelectedNode, pasteArgs.ObjectFromClipboard);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void Delete(MenuEntryEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else
                {
                    DeleteNode(e.MenuEntry.Value as TreeNode, true);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Only starts the label editor; the new name is checked and applied in
        /// View_SuiteSource_AfterLabelEdit when the edit ends.
        /// </summary>
        private void Rename(MenuEntryEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else
                {
                    TreeNode selectedNode = e.MenuEntry.Value as TreeNode;
                    // A node already in edit mode is left alone so BeginEdit is not called twice.
                    if (!Context.Instance.IsReadOnly && selectedNode != null && !selectedNode.IsEditing)
                    {
                        TryLockScenarioSuiteDocument();

                        selectedNode.BeginEdit();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Wipes run results for the clicked level only, whether that is the suite, a scenario, an
        /// action or a task.
        /// </summary>
        private void ClearExecutionInformation(MenuEntryEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else if (!Context.Instance.IsReadOnly)
                {
                    // The report is disabled and the executor and processed-element list are reset
                    // first, so no earlier run's data is still offered once the results are gone.
                    SetReportEnabled(false);

                    ClearExecutor();
                    ResetProcessedElements();
                    TreeNode node = e.MenuEntry.Value as TreeNode;
                    if (TreeViewModel.IsScenarioSuiteNode(node))
                    {
                        ((ScenarioSuiteDefinition)node.Tag).ClearExecutionInformation();
                    }
                    else if (TreeViewModel.IsScenarioNode(node))
                    {
                        ((ScenarioDefinition)node.Tag).ClearExecutionInformation();
                    }
                    else if (TreeViewModel.IsActionNode(node))
                    {
                        ((ActionDefinition)node.Tag).ClearExecutionInformation();
                    }
                    else if (TreeViewModel.IsTaskNode(node))
                    {
                        ((BaseTaskDefinition)node.Tag).ClearExecutionInformation();
                    }
                    // Variable instantiation is cleared for the whole suite even when only a
                    // scenario, action or task was chosen.
                    _view.ScenarioSuiteTree.ScenarioSuite.ClearVariableInstantiation();

                    RefreshSuiteSourceTree();
                    ProcessTabDetailVisibility();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Starts execution of the clicked node on a new thread. A leftover thread that has already
        /// finished is dropped so a new run can start.
        /// </summary>
        private void Run(MenuEntryEventArgs e)
        {
            try
            {
                // While the previous thread is still running, the warning is shown and
                // _runningThread stays set, so the start block below is skipped.
                if (_runningThread != null)
                {
                    if (IsRunning)
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                        var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                        _view.ShowWarning(new WarningMessage(title, message));
                    }
                    else
                    {
                        _runningThread = null;
                    }
                }

                if (_runningThread == null)
                {
                    // A null menu value gives a null definition object to ThreadStartExecution.
                    TreeNode node = e.MenuEntry.Value as TreeNode;

                    ClearExecutor();
                    ResetProcessedElements();

                    // download the library files used by the tasks
                    var scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
                    // In the workgroup edition, library files referenced by outbound message tasks
                    // are downloaded before the run, and each task's file path is pointed at the
                    // downloaded copy.
                    if (ApplicationContext.Instance.IsWorkgroupEdition && scenarioSuite != null)
                    {
                        var outboundTasks = scenarioSuite.GetAllTaskWithLibraryFile();
                        if (outboundTasks.Count > 0)
                        {
                            string waitCaption = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_LoadingFileFromServer");
                            _view.ShowWaitIcon(waitCaption);
                            foreach (var task in outboundTasks)
                            {
                                if (task is OutboundMessageTaskDefinition outboundMessageTask)
                                {
                                    // Tasks with no library path are skipped, and so are paths for
                                    // which Generator.ContainsGeneratorName is true.
                                    if (!string.IsNullOrEmpty(outboundMessageTask.LibraryFilePath) && !Generator.ContainsGeneratorName(outboundMessageTask.LibraryFilePath))
                                    {
                                        string wspNewFilePath = null;
                                        try
                                        {
                                            var getLibraryDocumentResult = LibraryUtil.GetLibraryDocument(null, outboundMessageTask.LibraryFilePath);
                                            if (getLibraryDocumentResult != null && getLibraryDocumentResult.Found)
                                            {
                                                LibraryUtil.DownloadLibraryDocument(getLibraryDocumentResult.OpenSaveEntry);
                                                wspNewFilePath = getLibraryDocumentResult.OpenSaveEntry.UsableFullName;
                                            }
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        // When the document is not found, or the lookup or
                                        // download throws, wspNewFilePath is still null and
                                        // SetFilePath receives null.
                                        outboundMessageTask.SetFilePath(wspNewFilePath);
                                    }
                                }

                            }
                            _view.HideWaitIcon();
                        }
                    }

                    // The tree is refreshed after the path updates and before the thread starts.
                    RefreshSuiteSourceTree();

                    // The suite and the target object are captured into locals before the thread
                    // starts, so the thread works on the values from the moment of the click.
                    ScenarioSuiteDefinition scenarioSuiteDefinition = GetScenarioSuite();
                    object definitionObject = node?.Tag;
                    // A foreground thread (IsBackground false) keeps the process alive until the
                    // run ends.
                    _runningThread = new Thread(() => ThreadStartExecution(scenarioSuiteDefinition, definitionObject, false))
                    {
                        IsBackground = false
                    };
                    _runningThread.Start();
                    // Polls every millisecond until the new thread has left the Unstarted state,
                    // so when Run returns, _runningThread no longer reports Unstarted; a short
                    // extra sleep follows.
                    do
                    {
                        Thread.Sleep(1);
                    } while ((_runningThread.ThreadState & ThreadState.Unstarted) != 0);
                    Thread.Sleep(2);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// The new action's placement is left to AddNewAction, which gets the clicked node; the
        /// null argument asks for a blank action.
        /// </summary>
        private void NewAction(MenuEntryEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    var message = ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else
                {
                    AddNewAction(e.MenuEntry.Value as TreeNode, null);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// The task-creation commands differ only in the TestElementType they pass to AddTask.
        /// </summary>
        private void NewTaskOutboundHL7(MenuEntryEventArgs e)
        {
            try
            {
                AddTask(e.MenuEntry.Value as TreeNode, TestElementType.OutboundHL7Task);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void NewTaskOutboundHL7File(MenuEntryEventArgs e)
        {
            try
            {
                AddTask(e.MenuEntry.Value as TreeNode, TestElementType.OutboundHL7FileTask);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void NewTaskInboundHL7(MenuEntryEventArgs e)
        {
            try
            {
                AddTask(e.MenuEntry.Value as TreeNode, TestElementType.InboundHL7Task);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void NewTaskHL7FileReader(MenuEntryEventArgs e)
        {
            try
            {
                AddTask(e.MenuEntry.Value as TreeNode, TestElementType.HL7FileReaderTask);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void NewTaskSQLQuery(MenuEntryEventArgs e)
        {
            try
            {
                AddTask(e.MenuEntry.Value as TreeNode, TestElementType.SQLQueryTask);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void NewTaskWebService(MenuEntryEventArgs e)
        {
            try
            {
                AddTask(e.MenuEntry.Value as TreeNode, TestElementType.WebServiceTask);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void NewTaskCommandLine(MenuEntryEventArgs e)
        {
            try
            {
                AddTask(e.MenuEntry.Value as TreeNode, TestElementType.CommandLineTask);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void NewTaskManual(MenuEntryEventArgs e)
        {
            try
            {
                AddTask(e.MenuEntry.Value as TreeNode, TestElementType.ManualTask);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        private void NewTaskJavascript(MenuEntryEventArgs e)
        {
            try
            {
                AddTask(e.MenuEntry.Value as TreeNode, TestElementType.JavascriptTask);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Only outbound HL7 tasks can be exported; other task types and non-task nodes do nothing.
        /// </summary>
        private void ExportMessages(MenuEntryEventArgs e)
        {
            try
            {
                TreeNode node = e.MenuEntry.Value as TreeNode;
                if (TreeViewModel.IsTaskNode(node))
                {
                    var taskDef = node.Tag as BaseTaskDefinition;
                    if (taskDef != null)
                    {
                        if (taskDef.Type == TestElementType.OutboundHL7Task)
                        {
                            string title = ResourceUtil.GetResource(_resourceManager, "ttlExportTaskHL7Dialog");
                            // The default file name is the task name plus the default extension of
                            // the HL7Messages package type, for example a task named Admit gives
                            // "Admit." followed by that extension.
                            string entryFilename = $"{taskDef.Name}.{DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.HL7Messages)}";

                            var saveDialogResult = _view.ShowSaveDialog(title, DocumentPackageType.HL7Messages, entryFilename);
                            // The export runs only when the dialog returns a non-empty local path,
                            // but it is given the dialog's SaveEntry rather than that path.
                            if (saveDialogResult != null && !String.IsNullOrEmpty(saveDialogResult.LocalFullName))
                            {
                                ExportHL7MessageToFile(saveDialogResult.SaveEntry,  (OutboundMessageTaskDefinition)taskDef);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Stops the current run. When an executor exists it is asked to stop on its own, otherwise
        /// the thread is aborted.
        /// </summary>
        private void StopExecution(MenuEntryEventArgs e)
        {
            try
            {
                if (_runningThread != null)
                {
                    if (IsRunning)
                    {
                        if (_executor != null)
                        {
                            _executor.RequestStop();
                        }
                        else
                        {
                            _runningThread.Abort();
                        }
                    }
                    // _runningThread is cleared in every case, including a thread that had already
                    // finished, so the next Run starts a new thread.
                    _runningThread = null;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Turns fake execution on for every task under the chosen element; tasks that have no
        /// FakeExecution settings are skipped.
        /// </summary>
        private void TurnFakeExecutionOn(MenuEntryEventArgs e)
        {
            try
            {
                void EnableFakeExecution(BaseTaskDefinition task)
                {
                    if (task?.FakeExecution != null)
                    {
                        task.FakeExecution.Enabled = true;
                    }
                }

                ApplyFakeExecutionsAction(e.MenuEntry.Value, EnableFakeExecution);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Turns fake execution off for every task under the chosen element, with the same null
        /// checks as the on command.
        /// </summary>
        private void TurnFakeExecutionOff(MenuEntryEventArgs e)
        {
            try
            {
                void DisableFakeExecution(BaseTaskDefinition task)
                {
                    if (task?.FakeExecution != null)
                    {
                        task.FakeExecution.Enabled = false;
                    }
                }

                ApplyFakeExecutionsAction(e.MenuEntry.Value, DisableFakeExecution);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }

        /// <summary>
        /// Chooses the set of tasks from the selected object's type: the suite and scenarios use
        /// GetAllTasks, while an action uses only its own Tasks list. An object of any other type
        /// is ignored.
        /// </summary>
        private void ApplyFakeExecutionsAction(object value, Action<BaseTaskDefinition> fakeExecutionAction)
        {
            if (value is ScenarioSuiteDefinition suite)
            {
                suite.GetAllTasks().ForEach(fakeExecutionAction);
            }
            else if (value is ScenarioDefinition scenario)
            {
                scenario.GetAllTasks().ForEach(fakeExecutionAction);
            }
            else if (value is ActionDefinition action)
            {
                action.Tasks.ForEach(fakeExecutionAction);
            }
            else if (value is BaseTaskDefinition task)
            {
                // Only the single-task case refreshes the fake-execution detail panel, which may
                // be null when the panel is not open.
                fakeExecutionAction(task);
                _fakeExecutionDetailPresenter?.UpdateDisplay();
            }
        }

        /// <summary>
        /// Unsubscribes from the closing presenter so the handler is not left attached to it, and
        /// rechecks tab visibility only when an option actually changed.
        /// </summary>
        private void OptionPresenter_Closed(object sender, OptionClosedEventArgs e)
        {
            try
            {
                OptionPresenter optionPresenter = sender as OptionPresenter;
                if (optionPresenter != null)
                {
                    optionPresenter.Closed -= OptionPresenter_Closed;
                }

                if (e.OptionChanged)
                {
                    ProcessTabDetailVisibility();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemError, ex);
            }
        }
    }
}
