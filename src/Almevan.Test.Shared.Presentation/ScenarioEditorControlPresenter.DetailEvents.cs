/*
 * Handles events raised by the detail presenters, the execution grid's context menu, the
 * new-scenario dialogs and the scenario suite executor, and applies their results to the scenario
 * suite tree held by the view. Most edit handlers share one guard order: refuse with a warning
 * while a run is active, return silently when the context is read-only, then lock the suite
 * document, write the edited definition into the selected node's Tag, reassign
 * SelectedSuiteSourceNode and call SetScenarioSuiteChangeStatus(true). The execution menu actions
 * rebuild a definition from a past execution and either re-run it on a new thread, add it to the
 * tree or save it as a standalone suite file. Executor step events are forwarded to the
 * Manage*Step methods, and the TempExecutor handlers first attach execution records to the suite
 * shown in the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Test.Shared.Presentation
{
    using Shared = Almevan.Shared;
    using HL7 = Almevan.Shared.HL7;
    using Util = Almevan.Shared.Util;
    using UI = Almevan.Shared.UI;
    using Presentation = Almevan.Shared.UI.Presentation;
    using ResourceUtil = Almevan.Shared.Util.ResourceUtil;

    public partial class ScenarioEditorControlPresenter : Presentation.PresenterBase
    {
        #region Event Handling

        #region Note Changed

        /// <summary>
        /// Copies a documentation edit back into the selected tree node. The model is turned into a
        /// definition object once, and the four type checks are separate if statements rather than
        /// an else-if chain, so each one tests the Tag as it stands after any earlier block has
        /// replaced it. When a block matches, the node's Text is also reset to the new Name, so a
        /// renamed element shows its new label in the tree.
        /// </summary>
        void DocumentationDetailControlPresenter_DocumentationDetail_DataChanged(object sender, DocumentationDetailDataChangedEventArgs e)
        {
            try
            {
                // While a run is active, edits are refused with a warning and nothing is written
                // into the tree, so the running suite never sees a half-applied change.
                if (IsRunning)
                {
                    string title = Util.ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    string warningText = Util.ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new Shared.WarningMessage(title, warningText));
                    return;
                }

                // Read-only mode drops the edit without any message, unlike the running case
                // above.
                if (Context.Instance.IsReadOnly)
                {
                    return;
                }

                if (_view.ScenarioSuiteTree != null)
                {
                    System.Windows.Forms.TreeNode currentNode = _view.SelectedSuiteSourceNode;
                    // With no selected node there is no target for the edit, so the handler does
                    // nothing and the change status is left as it was.
                    if (currentNode != null)
                    {
                        DocumentationDetailModel detailModel = e.DocumentationDetail;
                        
                        // The lock is taken before the Tag is touched, and even when the Tag turns
                        // out to be null and nothing is replaced.
                        TryLockScenarioSuiteDocument();

                        if (currentNode.Tag != null)
                        {
                            // Computed once and reused for every type check below, so the model is
                            // converted only a single time per event.
                            object definitionObject = detailModel.GetObjectFromModel();
                            Test.BusinessObject.ScenarioSuiteDefinition newScenarioSuiteDef = currentNode.Tag as Test.BusinessObject.ScenarioSuiteDefinition;
                            // A replacement happens only when the node's current Tag and the
                            // object from the model are of the same kind; if they differ, the Tag
                            // is kept but the suite is still flagged as changed further down.
                            if ((newScenarioSuiteDef != null) && (definitionObject is Test.BusinessObject.ScenarioSuiteDefinition))
                            {
                                newScenarioSuiteDef = definitionObject as Test.BusinessObject.ScenarioSuiteDefinition;
                                currentNode.Tag = newScenarioSuiteDef;
                                currentNode.Text = newScenarioSuiteDef.Name;
                            }
                            Test.BusinessObject.ScenarioDefinition newScenarioDef = currentNode.Tag as Test.BusinessObject.ScenarioDefinition;
                            if ((newScenarioDef != null) && (definitionObject is Test.BusinessObject.ScenarioDefinition))
                            {
                                newScenarioDef = definitionObject as Test.BusinessObject.ScenarioDefinition;
                                currentNode.Tag = newScenarioDef;
                                currentNode.Text = newScenarioDef.Name;
                            }
                            Test.BusinessObject.ActionDefinition newActionDef = currentNode.Tag as Test.BusinessObject.ActionDefinition;
                            if ((newActionDef != null) && (definitionObject is Test.BusinessObject.ActionDefinition))
                            {
                                newActionDef = definitionObject as Test.BusinessObject.ActionDefinition;
                                currentNode.Tag = newActionDef;
                                currentNode.Text = newActionDef.Name;
                            }
                            Test.BusinessObject.BaseTaskDefinition newTaskDef = currentNode.Tag as Test.BusinessObject.BaseTaskDefinition;
                            if ((newTaskDef != null) && (definitionObject is Test.BusinessObject.BaseTaskDefinition))
                            {
                                newTaskDef = definitionObject as Test.BusinessObject.BaseTaskDefinition;
                                currentNode.Tag = newTaskDef;
                                currentNode.Text = newTaskDef.Name;
                            }
                            // Call it manually on assigning a New Value to Documentation 
                            _view.SelectedSuiteSourceNode = currentNode;
                            // Runs whenever the Tag is non-null, whether or not one of the four
                            // blocks matched.
                            SetScenarioSuiteChangeStatus(true); // Send Event
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in this handler are reported as critical, while the configuration and
                // validation handlers use the ManageException overload without an error type.
                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        #endregion Note Changed

        #region Configuration Updated

        /// <summary>
        /// Copies a configuration edit back into the selected node. Unlike the documentation
        /// handler, this one uses an else-if chain with the generic GetObjectFromModel&lt;T&gt;,
        /// keyed on the Tag's current type, and it leaves the node's Text unchanged. The Tag is
        /// replaced only when the model yields a non-null object of the requested type.
        /// </summary>
        void ConfigurationDetailControlPresenter_ConfigurationDetail_DataChanged(object sender, ConfigurationDetailDataChangedEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    string title = Util.ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    string warningText = Util.ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new Shared.WarningMessage(title, warningText));
                    return;
                }

                if (Context.Instance.IsReadOnly)
                {
                    return;
                }

                if (_view.ScenarioSuiteTree != null)
                {
                    System.Windows.Forms.TreeNode selectedNode = _view.SelectedSuiteSourceNode;
                    ConfigurationDetailModel detailModel = e.ConfigurationDetail;
                    // The selected node, its Tag and the event's model must all be present;
                    // otherwise no lock is taken and no change is flagged.
                    if ((selectedNode != null) && (selectedNode.Tag != null) && (detailModel != null))
                    {
                        TryLockScenarioSuiteDocument();

                        // Branch order matters: ScenarioDefinition is tested first, then
                        // ActionDefinition, then BaseTaskDefinition. A Tag that matches none of
                        // them, such as a suite node, is left as is, yet the suite is still marked
                        // changed below.
                        if (selectedNode.Tag is Test.BusinessObject.ScenarioDefinition)
                        {
                            Test.BusinessObject.ScenarioDefinition newScenarioDef = detailModel.GetObjectFromModel<Test.BusinessObject.ScenarioDefinition>();
                            // A null result keeps the old definition in the node instead of
                            // clearing it.
                            if (newScenarioDef != null)
                            {
                                selectedNode.Tag = newScenarioDef;
                            }
                        }
                        else if (selectedNode.Tag is Test.BusinessObject.ActionDefinition)
                        {
                            Test.BusinessObject.ActionDefinition newActionDef = detailModel.GetObjectFromModel<Test.BusinessObject.ActionDefinition>();
                            if (newActionDef != null)
                            {
                                selectedNode.Tag = newActionDef;
                            }

                        }
                        else if (selectedNode.Tag is Test.BusinessObject.BaseTaskDefinition)
                        {
                            Test.BusinessObject.BaseTaskDefinition newTaskDef = detailModel.GetObjectFromModel<Test.BusinessObject.BaseTaskDefinition>();
                            if (newTaskDef != null)
                            {
                                selectedNode.Tag = newTaskDef;
                            }
                        }
                        // Call it manually on assigning a New Value to Documentation 
                        _view.SelectedSuiteSourceNode = selectedNode;
                        // Runs after the branch chain regardless of which branch, if any, replaced
                        // the Tag.
                        SetScenarioSuiteChangeStatus(true); // Send Event
                    }
                }
            }
            catch (Exception ex)
            {
                // Reported with the overload that takes no error type, unlike the critical
                // reporting in the documentation handler.
                ManageException(ex);
            }
        }

        #endregion Configuration Updated

        #region Fake Execution Created Updated

        /// <summary>
        /// Reacts to a fake execution being created or edited. No Tag is replaced here; the handler
        /// only locks the document and flags the suite as changed when a node is selected, under
        /// the same running and read-only guards as the other edit handlers.
        /// </summary>
        void FakeExecutionDetailPresenterDataChanged(object sender, Shared.ObjectEventArgs<FakeExecutionDetailModel> e)
        {
            try
            {
                if (IsRunning)
                {
                    string title = Util.ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    string warningText = Util.ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new Shared.WarningMessage(title, warningText));
                    return;
                }

                if (Context.Instance.IsReadOnly)
                {
                    return;
                }

                // Both the tree and a selection must exist before the suite is locked and marked
                // changed.
                if ((_view.ScenarioSuiteTree != null) && (_view.SelectedSuiteSourceNode != null))
                {
                    TryLockScenarioSuiteDocument();
                    SetScenarioSuiteChangeStatus(true); // Send Event
                }
            }
            catch (Exception ex)
            {
                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        #endregion Fake Execution Created Updated
        #region Validation Updated

        #region ValidationDetailPresenter_DataChanged

        /// <summary>
        /// Copies the validation list of an edited task back onto the task definition held by the
        /// selected node.
        /// </summary>
        private void ValidationDetailPresenter_DataChanged(object sender, ValidationDetailDataChangedEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    string title = Util.ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    string warningText = Util.ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new Shared.WarningMessage(title, warningText));
                    return;
                }

                if (Context.Instance.IsReadOnly)
                {
                    return;
                }

                // Nothing is locked or flagged unless the view has a tree and a selected node.
                if ((_view.ScenarioSuiteTree != null) && (_view.SelectedSuiteSourceNode != null))
                {
                    // The lock is taken before the node type is checked, so it happens even when
                    // the node holds no task.
                    TryLockScenarioSuiteDocument();

                    System.Windows.Forms.TreeNode currentNode = _view.SelectedSuiteSourceNode;

                    // Only task nodes carry validations; for any other node type the event is
                    // ignored after the lock.
                    Almevan.Test.BusinessObject.BaseTaskDefinition taskSource = currentNode.Tag as Almevan.Test.BusinessObject.BaseTaskDefinition;
                    if (taskSource != null)
                    {
                        Almevan.Test.BusinessObject.BaseTaskDefinition taskEdition = e.ValidationDefinitionDetail.TaskDefinition;
                        // The edit is applied only when the edited task is the node's own
                        // definition as compared by ==; an event for another task changes nothing
                        // and does not flag the suite.
                        if (taskSource == taskEdition)
                        {
                            // Only the Validations list is copied; the task's other properties are
                            // not touched here.
                            taskSource.Validations = taskEdition.Validations;
                            // Call it manually on assigning a New Value to Name 
                            _view.SelectedSuiteSourceNode = currentNode;
                            SetScenarioSuiteChangeStatus(true); // Send Event
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }
        #endregion ValidationDetailPresenter_DataChanged

        #region ValidationDetailPresenter_ShowProfileDefinition_Clicked

        /// <summary>
        /// Forwards the validation view's request to show a profile definition to the shared
        /// OnShowProfileDefinition_Clicked handler, passing sender and arguments unchanged.
        /// </summary>
        private void ValidationDetailPresenter_ShowProfileDefinition_Clicked(object sender, HL7.UI.Presentation.LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }
        #endregion ValidationDetailPresenter_ShowProfileDefinition_Clicked

        #endregion Validation Updated

        #region Execution Updated

        /// <summary>
        /// Supplies the context menu for a row of the execution grid. Three entries are added in
        /// this order: re-run, convert to definition and save. Each entry carries the row's model
        /// as its Value, so the handler it points to can read the row back from MenuEntryEventArgs.
        /// </summary>
        private void ExecutionDetailPresenter_ExecutionEntryActions_Needed(object sender, UI.Presentation.GridViewActionsNeededEventArgs e)
        {
            try
            {
                // Rows whose bound item is not an ExecutionEntryModel get no actions.
                ExecutionEntryModel model = e.DataBoundItem as ExecutionEntryModel;
                if (model != null)
                {
                    // ReRun Execution
                    string title = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_ReRunExecution");
                    e.Actions.Add(new Shared.MenuEntry() { DisplayName = title, Value = model, EventHandler = ReRunExecution });

                    // Create New Scenario Suite From Execution
                    title = String.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_ConvertToDefinition"), Test.BusinessObject.TestElementTypeUtil.GetDisplayName(model.TestElementType));
                    // The resource text is a format string; its placeholder receives the display
                    // name of the row's element type, so the label names the kind of element being
                    // converted.
                    e.Actions.Add(new Shared.MenuEntry() { DisplayName = title, Value = model, EventHandler = ConvertToDefinition });

                    // Save Execution
                    title = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_MenuEntry_SaveExecution");
                    e.Actions.Add(new Shared.MenuEntry() { DisplayName = title, Value = model, EventHandler = SaveExecution });
                }
            }
            catch (Exception ex)
            {
                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        private void ExecutionDetailPresenter_ShowProfileDefinition_Clicked(object sender, HL7.UI.Presentation.LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }

        #region ReRunExecution

        /// <summary>
        /// Re-runs the definition recorded by an execution entry. The definition is rebuilt from
        /// the execution and wrapped in a fresh, minimal suite, scenario and action chain down to
        /// the element itself, so the executor can start from a suite while running only that
        /// element. The thread is created with IsBackground set to false, so the process keeps
        /// running until the run ends, and _runningThread is overwritten by each re-run.
        /// </summary>
        private void ReRunExecution(Shared.MenuEntryEventArgs e)
        {
            try
            {
                ExecutionEntryModel model = e.MenuEntry.Value as ExecutionEntryModel;
                // The current suite is needed here to find the parents of an action or task being
                // re-run.
                Test.BusinessObject.ScenarioSuiteDefinition scenarioSuite = this.GetScenarioSuite();
                if ((model != null) && (scenarioSuite != null))
                {
                    // Called on the live suite before any branch is chosen, so it runs even when
                    // the definition type matches none of the branches below.
                    scenarioSuite.ResetChildrenSequence(true);

                    // The execution object is cast to the execution type matching the definition;
                    // a mismatch throws InvalidCastException, which the outer catch reports as
                    // critical.
                    if (model.DefinitionObject is Test.BusinessObject.ScenarioSuiteDefinition)
                    {
                        Test.BusinessObject.ScenarioSuiteDefinition tempScenarioSuite = ((Test.BusinessObject.ScenarioSuiteDefinition)model.DefinitionObject).CreateNewFromExecution((Test.BusinessObject.ScenarioSuiteExecution)model.ExecutionObject);
                        // The lambda captures the rebuilt suite, which is passed both as the suite
                        // to run and as the element to start from.
                        _runningThread = new System.Threading.Thread(() => ThreadStartExecution(tempScenarioSuite, tempScenarioSuite, true)) { IsBackground = false };
                        _runningThread.Start();
                    }
                    else if (model.DefinitionObject is Test.BusinessObject.ScenarioDefinition)
                    {
                        Test.BusinessObject.ScenarioDefinition scenarioDef = (Test.BusinessObject.ScenarioDefinition)model.DefinitionObject;
                        Test.BusinessObject.ScenarioDefinition tempScenario = scenarioDef.CreateNewFromExecution((Test.BusinessObject.ScenarioExecution)model.ExecutionObject);

                        // A scenario on its own is wrapped in a new suite that holds only that
                        // scenario.
                        Test.BusinessObject.ScenarioSuiteDefinition tempScenarioSuite = new Test.BusinessObject.ScenarioSuiteDefinition();
                        tempScenarioSuite.Scenarios.Add(tempScenario);

                        _runningThread = new System.Threading.Thread(() => ThreadStartExecution(tempScenarioSuite, tempScenario, true)) { IsBackground = false };
                        _runningThread.Start();
                    }
                    else if (model.DefinitionObject is Test.BusinessObject.ActionDefinition)
                    {
                        Test.BusinessObject.ActionDefinition actionDef = (Test.BusinessObject.ActionDefinition)model.DefinitionObject;
                        Test.BusinessObject.ActionDefinition tempAction = actionDef.CreateNewFromExecution((Test.BusinessObject.ActionExecution)model.ExecutionObject);

                        Test.BusinessObject.ScenarioDefinition parentScenarioDef;
                        // Searches the live suite for the scenario that owns the original action,
                        // so its Id can be carried over to the wrapper.
                        Test.BusinessObject.ActionDefinition.FindActionParent(actionDef, out parentScenarioDef, scenarioSuite);

                        // The wrapper scenario gets the parent's Id but holds only the re-run
                        // action; TempExecutor_ScenarioExecutionStep matches scenarios by this Id
                        // to attach the result to the real scenario in the tree.
                        Test.BusinessObject.ScenarioDefinition tempScenario = new Test.BusinessObject.ScenarioDefinition() { Id = parentScenarioDef.Id };
                        tempScenario.Actions.Add(tempAction);

                        Test.BusinessObject.ScenarioSuiteDefinition tempScenarioSuite = new Test.BusinessObject.ScenarioSuiteDefinition();
                        tempScenarioSuite.Scenarios.Add(tempScenario);

                        _runningThread = new System.Threading.Thread(() => ThreadStartExecution(tempScenarioSuite, tempAction, true)) { IsBackground = false };
                        _runningThread.Start();
                    }
                    else if (model.DefinitionObject is Test.BusinessObject.BaseTaskDefinition)
                    {
                        Test.BusinessObject.BaseTaskDefinition taskDef = (Test.BusinessObject.BaseTaskDefinition)model.DefinitionObject;
                        Test.BusinessObject.BaseTaskDefinition tempTask = taskDef.CreateNewFromExecution((Test.BusinessObject.BaseTaskExecution)model.ExecutionObject);

                        Test.BusinessObject.ScenarioDefinition parentScenarioDef;
                        Test.BusinessObject.ActionDefinition parentActionDef;
                        // Finds both the owning action and the owning scenario of the original
                        // task within the live suite.
                        Test.BusinessObject.BaseTaskDefinition.FindTaskParent(taskDef, out parentActionDef, out parentScenarioDef, scenarioSuite);

                        // As with actions, the wrappers copy only the Ids of the real parents, so
                        // the temporary chain is suite, scenario with the parent's Id, action with
                        // the parent's Id, then the single rebuilt task.
                        Test.BusinessObject.ActionDefinition tempParentActionDef = new Test.BusinessObject.ActionDefinition() { Id = parentActionDef.Id };
                        tempParentActionDef.Tasks.Add(tempTask);

                        Test.BusinessObject.ScenarioDefinition tempParentScenarioDef = new Test.BusinessObject.ScenarioDefinition() { Id = parentScenarioDef.Id };
                        tempParentScenarioDef.Actions.Add(tempParentActionDef);

                        Test.BusinessObject.ScenarioSuiteDefinition tempScenarioSuite = new Test.BusinessObject.ScenarioSuiteDefinition();
                        tempScenarioSuite.Scenarios.Add(tempParentScenarioDef);

                        // The rebuilt task is passed as the element to start from, while the
                        // wrapper suite supplies the surrounding hierarchy.
                        _runningThread = new System.Threading.Thread(() => ThreadStartExecution(tempScenarioSuite, tempTask, true)) { IsBackground = false };
                        _runningThread.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(Shared.ErrorType.Critical, ex);
            }
        }
        #endregion ReRunExecution 

        #region ConvertToDefinition

        /// <summary>
        /// Turns an execution back into editable definitions inside the tree. A suite execution
        /// adds each of its scenarios under the selected node itself; scenario, action and task
        /// executions are added under the selected node's Parent, making them siblings of the
        /// current selection.
        /// </summary>
        private void ConvertToDefinition(Shared.MenuEntryEventArgs e)
        {
            try
            {
                ExecutionEntryModel model = e.MenuEntry.Value as ExecutionEntryModel;
                // A selection is required because it decides where the new definitions are
                // inserted.
                if ((model != null) && (_view.SelectedSuiteSourceNode != null))
                {
                    if (model.DefinitionObject is Test.BusinessObject.ScenarioSuiteDefinition)
                    {
                        Test.BusinessObject.ScenarioSuiteDefinition scenarioSuiteDef = ((Test.BusinessObject.ScenarioSuiteDefinition)model.DefinitionObject).CreateNewFromExecution((Test.BusinessObject.ScenarioSuiteExecution)model.ExecutionObject);
                        // A rebuilt suite with no scenarios adds nothing to the tree.
                        if (scenarioSuiteDef.ContainsScenario)
                        {
                            foreach (Test.BusinessObject.ScenarioDefinition scenarioDef in scenarioSuiteDef.Scenarios)
                            {
                                AddNewScenario(_view.SelectedSuiteSourceNode, scenarioDef);
                            }
                        }
                    }
                    else if (model.DefinitionObject is Test.BusinessObject.ScenarioDefinition)
                    {
                        Test.BusinessObject.ScenarioDefinition scenarioDef = ((Test.BusinessObject.ScenarioDefinition)model.DefinitionObject).CreateNewFromExecution((Test.BusinessObject.ScenarioExecution)model.ExecutionObject);
                        AddNewScenario(_view.SelectedSuiteSourceNode.Parent, scenarioDef);
                    }
                    else if (model.DefinitionObject is Test.BusinessObject.ActionDefinition)
                    {
                        Test.BusinessObject.ActionDefinition actionDef = ((Test.BusinessObject.ActionDefinition)model.DefinitionObject).CreateNewFromExecution((Test.BusinessObject.ActionExecution)model.ExecutionObject);
                        AddNewAction(_view.SelectedSuiteSourceNode.Parent, actionDef);
                    }
                    else if (model.DefinitionObject is Test.BusinessObject.BaseTaskDefinition)
                    {
                        Test.BusinessObject.BaseTaskDefinition taskDef = ((Test.BusinessObject.BaseTaskDefinition)model.DefinitionObject).CreateNewFromExecution((Test.BusinessObject.BaseTaskExecution)model.ExecutionObject);
                        // The task is added with TestElementType.Validation passed as the element
                        // type argument.
                        AddNewTask(_view.SelectedSuiteSourceNode.Parent, taskDef, Test.BusinessObject.TestElementType.Validation);
                    }
                }
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }
        #endregion ConvertToDefinition 

        #region SaveExecution

        /// <summary>
        /// Saves an execution as a standalone suite file. After the user picks a target, the
        /// rebuilt definition is wrapped as needed: a scenario gets a suite named after the chosen
        /// entry, an action also gets a scenario named from resources, and a task gets both a named
        /// scenario and a named action around it.
        /// </summary>
        private void SaveExecution(Shared.MenuEntryEventArgs e)
        {
            try
            {
                ExecutionEntryModel model = e.MenuEntry.Value as ExecutionEntryModel;
                if (model != null)
                {
                    // Save
                    string dialogTitle = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControl_SaveExecution");
                    // The dialog is preset to the execution report package type with a newly
                    // generated file name.
                    Shared.SaveDialogResult dialogResult = _view.ShowSaveDialog(dialogTitle, Shared.DocumentPackageType.ExecutionReport, Shared.DocumentPackageTypeUtil.GetNewFileName(Shared.DocumentPackageType.ExecutionReport));
                    // A cancelled dialog returns no result or no save entry, and nothing is built
                    // or written.
                    if ((dialogResult != null) && (dialogResult.SaveEntry != null))
                    {
                        Test.BusinessObject.ScenarioSuiteDefinition scenarioSuite = null;
                        if (model.DefinitionObject is Test.BusinessObject.ScenarioSuiteDefinition)
                        {
                            // A suite rebuilt from the execution keeps the name
                            // CreateNewFromExecution gives it, rather than the display name chosen
                            // in the dialog.
                            scenarioSuite = ((Test.BusinessObject.ScenarioSuiteDefinition)model.DefinitionObject).CreateNewFromExecution((Test.BusinessObject.ScenarioSuiteExecution)model.ExecutionObject);
                        }
                        else if (model.DefinitionObject is Test.BusinessObject.ScenarioDefinition)
                        {
                            Test.BusinessObject.ScenarioDefinition scenarioDef = ((Test.BusinessObject.ScenarioDefinition)model.DefinitionObject).CreateNewFromExecution((Test.BusinessObject.ScenarioExecution)model.ExecutionObject);
                            scenarioSuite = new Test.BusinessObject.ScenarioSuiteDefinition() { Name = dialogResult.SaveEntry.DisplayName };
                            scenarioSuite.Scenarios.Add(scenarioDef);
                        }
                        else if (model.DefinitionObject is Test.BusinessObject.ActionDefinition)
                        {
                            Test.BusinessObject.ActionDefinition actionDef = ((Test.BusinessObject.ActionDefinition)model.DefinitionObject).CreateNewFromExecution((Test.BusinessObject.ActionExecution)model.ExecutionObject);
                            scenarioSuite = new Test.BusinessObject.ScenarioSuiteDefinition() { Name = dialogResult.SaveEntry.DisplayName };
                            Test.BusinessObject.ScenarioDefinition scenarioDef = new Test.BusinessObject.ScenarioDefinition() { Name = ResourceUtil.GetResource(_resourceManager, "lblNewScenarioName") };
                            scenarioSuite.Scenarios.Add(scenarioDef);
                            scenarioDef.Actions.Add(actionDef);
                        }
                        else if (model.DefinitionObject is Test.BusinessObject.BaseTaskDefinition)
                        {
                            Test.BusinessObject.BaseTaskDefinition taskDef = ((Test.BusinessObject.BaseTaskDefinition)model.DefinitionObject).CreateNewFromExecution((Test.BusinessObject.BaseTaskExecution)model.ExecutionObject);
                            scenarioSuite = new Test.BusinessObject.ScenarioSuiteDefinition() { Name = dialogResult.SaveEntry.DisplayName };
                            Test.BusinessObject.ScenarioDefinition scenarioDef = new Test.BusinessObject.ScenarioDefinition() { Name = ResourceUtil.GetResource(_resourceManager, "lblNewScenarioName") };
                            scenarioSuite.Scenarios.Add(scenarioDef);
                            Test.BusinessObject.ActionDefinition actionDef = new Test.BusinessObject.ActionDefinition() { Name = ResourceUtil.GetResource(_resourceManager, "lblNewActionName") };
                            scenarioDef.Actions.Add(actionDef);
                            actionDef.Tasks.Add(taskDef);
                        }
                        // Only GenericException is handled here: it hides the saving icon and
                        // shows an error-level message. Any other exception type passes to the
                        // outer handler, which reports it as critical.
                        try
                        {
                            _view.ShowSavingIcon();
                            // The file is written locally first; the library import below runs
                            // only after the write has succeeded and only when the dialog chose
                            // library storage.
                            Almevan.Test.BusinessObject.Util.ScenarioSuiteUtil.SaveScenarioSuite(dialogResult.LocalFullName, scenarioSuite);
                            if (dialogResult.UseLibrary)
                            {
                                ServerAdapter.DocumentLibraryUtil.Instance.ImportOrReplaceDocument(dialogResult.SaveEntry);
                            }
                            _view.HideSavingIcon();
                        }
                        catch (Shared.GenericException ex)
                        {
                            _view.HideSavingIcon();
                            _view.ShowError(new Shared.ErrorMessage(Shared.ErrorType.Error, ex.Title, ex.Message));
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }
        #endregion SaveExecution
        #endregion Execution Updated

        #region Task Updated

        #region TaskDetailPresenter_DataChanged

        /// <summary>
        /// Copies an edited task back into the selected node. The Tag is replaced only when the
        /// node is a task node according to TreeViewModel.IsTaskNode; for other nodes the suite is
        /// still locked and flagged as changed.
        /// </summary>
        void TaskTypeControlPresenter_Task_DataChanged(object sender, TaskDataChangedEventArgs e)
        {
            try
            {
                if (IsRunning)
                {
                    string title = Util.ResourceUtil.GetResource(_resourceManager, "ttlWarningRunningThread");
                    string warningText = Util.ResourceUtil.GetResource(_resourceManager, "lblWarningRunningThread");
                    _view.ShowWarning(new Shared.WarningMessage(title, warningText));
                    return;
                }

                if (Context.Instance.IsReadOnly)
                {
                    return;
                }

                if ((_view.ScenarioSuiteTree != null) && (_view.SelectedSuiteSourceNode != null))
                {
                    TryLockScenarioSuiteDocument();

                    System.Windows.Forms.TreeNode currentNode = _view.SelectedSuiteSourceNode;

                    if ((currentNode != null) && (currentNode.Tag != null))
                    {
                        TaskTypeModel taskTypeModel = e.Task;
                        if (TreeViewModel.IsTaskNode(currentNode))
                        {
                            // Whatever the model returns for BaseTaskDefinition is assigned
                            // directly as the node's Tag, with no null check, unlike the
                            // configuration handler.
                            currentNode.Tag = taskTypeModel.GetObjectFromModel<Test.BusinessObject.BaseTaskDefinition>();
                        }
                        // Call it manually on assigning a New Value to Name 
                        _view.SelectedSuiteSourceNode = currentNode;
                        // Flags the suite as changed whether or not the node was a task node.
                        SetScenarioSuiteChangeStatus(true); // Send Event
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }
        #endregion TaskDetailPresenter_DataChanged

        #region TaskDetailPresenter_ShowProfileDefinition_Clicked

        /// <summary>
        /// Forwards the task view's profile definition request to the shared
        /// OnShowProfileDefinition_Clicked handler, passing sender and arguments unchanged.
        /// </summary>
        private void TaskTypeControlPresenter_ShowProfileDefinition_Clicked(object sender, HL7.UI.Presentation.LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }
        #endregion TaskDetailPresenter_ShowProfileDefinition_Clicked


        #endregion Task Updated

        #region Server Login

        private void ServerLoginPresenter_Server_LoggedIn(object sender, UI.Presentation.ServerLoginEventArgs e)
        {
        }

        /// <summary>
        /// Switches the server adapter so that the server is no longer used.
        /// </summary>
        private void Close()
        {
            ServerAdapter.Adapter.Instance.SetUseServer(false);
        }
        #endregion Server Login
        #region New Scenario Story

        /// <summary>
        /// Collects the messages built in the message maker and advances the new-scenario sequence.
        /// The messages are read before the maker is closed, and the handler unsubscribes itself so
        /// it fires once per maker shown; ShowNextMessageMaker then continues with the next step.
        /// </summary>
        private void HL7MessageMakerPresenter_OK_Clicked(object sender, EventArgs e)
        {
            try
            {
                List<HL7.Message.Message> messages = _HL7MessageMakerPresenter.Messages;
                _HL7MessageMakerPresenter.OK_Clicked -= HL7MessageMakerPresenter_OK_Clicked;
                _HL7MessageMakerPresenter.Close();

                // The current destination decides which list receives the messages. For example,
                // BothWaySending satisfies both conditions, so _sendingMessages and
                // _receivingMessages end up referring to the same list instance.
                if ((_newScenarioMessagesCurrentDestination == Presentation.DestinationType.Sending) || (_newScenarioMessagesCurrentDestination == Presentation.DestinationType.BothWaySending))
                {
                    _sendingMessages = messages;
                }
                if ((_newScenarioMessagesCurrentDestination == Presentation.DestinationType.Receiving) || (_newScenarioMessagesCurrentDestination == Presentation.DestinationType.BothWaySending))
                {
                    _receivingMessages = messages;
                }

                ShowNextMessageMaker(); // continue
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Handles the end of destination selection. The handler unsubscribes first so a later
        /// selector does not trigger it again, and a null event argument ends the flow without
        /// showing any message maker.
        /// </summary>
        private void DestinationSelectorPresenter_Closed(object sender, Shared.DestinationEventArgs e)
        {
            try
            {
                _destinationSelectorPresenter.Closed -= DestinationSelectorPresenter_Closed;
                if (e != null)
                {
                    // Starts the message maker sequence for the destination type that was chosen.
                    ShowFirstMessageMaker(e.DestinationType);
                }
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }
        #endregion New Scenario Story

        #region ScenarioSuiteIUtil and ScenarioSuiteExecutor

        /// <summary>
        /// Asks the user whether a suite file with an unknown version should still be read. The
        /// loading icon is hidden while the question is shown and restored afterwards.
        /// </summary>
        private void ScenarioSuiteUtil_UnknownVersionReading(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                _view.HideLoadingIcon();
                string title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlScenarioSuiteUnknownVersionReading");
                string lblText = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlScenarioSuiteUnknownVersionReading");
                // OK leaves reading enabled; any other answer sets Cancel to true. For example,
                // choosing Cancel sets e.Cancel to true, which the CancelEventArgs raiser can use
                // to stop reading.
                e.Cancel = _view.ShowQuestion(new Shared.QuestionMessage(title, lblText, Shared.MessageBoxButton.OKCancel)) == System.Windows.Forms.DialogResult.OK ? false : true;
                _view.ShowLoadingIcon();
            }
            catch (Exception ex)
            {
                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Only manual task executions get a checklist validation here; other execution types are
        /// ignored.
        /// </summary>
        private void ScenarioSuiteExecutor_ShowCheckListValidationNeeded(object sender, Test.BusinessObject.TaskExecutionEventArgs e)
        {
            try
            {
                if (e.TaskExecution is Test.BusinessObject.ManualTaskExecution)
                {
                    this.ManageManualTaskValidation(e.TaskExecution as Test.BusinessObject.ManualTaskExecution);
                }
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Forwards a suite step to ManageScenarioSuiteExecutionStep; an exception is reported
        /// through ManageException instead of propagating back to the raising executor.
        /// </summary>
        void ScenarioSuiteExecutor_ScenarioSuiteExecutionStep(object sender, Test.BusinessObject.ScenarioSuiteExecutionEventArgs e)
        {
            try
            {
                this.ManageScenarioSuiteExecutionStep(e.ScenarioSuiteDefinition);
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Forwards a scenario step with its suite to ManageScenarioExecutionStep, with exceptions
        /// reported rather than propagated.
        /// </summary>
        void ScenarioSuiteExecutor_ScenarioExecutionStep(object sender, Test.BusinessObject.ScenarioExecutionEventArgs e)
        {
            try
            {
                this.ManageScenarioExecutionStep(e.ScenarioSuiteDefinition, e.ScenarioDefinition);
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Forwards an action step with its suite and scenario to ManageActionExecutionStep, with
        /// exceptions reported rather than propagated.
        /// </summary>
        void ScenarioSuiteExecutor_ActionExecutionStep(object sender, Test.BusinessObject.ActionExecutionEventArgs e)
        {
            try
            {
                this.ManageActionExecutionStep(e.ScenarioSuiteDefinition, e.ScenarioDefinition, e.ActionDefinition);
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Forwards a task step with its full parent chain to ManageTaskExecutionsStep, with
        /// exceptions reported rather than propagated.
        /// </summary>
        void ScenarioSuiteExecutor_TaskExecutionStep(object sender, Test.BusinessObject.TaskExecutionEventArgs e)
        {
            try
            {
                this.ManageTaskExecutionsStep(e.ScenarioSuiteDefinition, e.ScenarioDefinition, e.ActionDefinition, e.TaskDefinition);
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Attaches a suite execution produced by a temporary executor to the suite currently shown
        /// in the tree. The Contains check keeps one entry when the same execution is reported more
        /// than once.
        /// </summary>
        void TempExecutor_ScenarioSuiteExecutionStep(object sender, Test.BusinessObject.ScenarioSuiteExecutionEventArgs e)
        {
            try
            {
                Test.BusinessObject.ScenarioSuiteDefinition scenarioSuite = null;
                if (_view.ScenarioSuiteTree != null)
                {
                    scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
                    if ((scenarioSuite != null) && (!scenarioSuite.ScenarioSuiteExecutions.Contains(e.ScenarioSuiteExecution)))
                    {
                        scenarioSuite.ScenarioSuiteExecutions.Add(e.ScenarioSuiteExecution);
                    }
                }
                // Runs even when the view has no tree, in which case a null suite is passed on.
                this.ManageScenarioSuiteExecutionStep(scenarioSuite);
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Attaches a scenario execution from a temporary executor to the matching scenario of the
        /// suite shown in the tree, and then refreshes that scenario's step.
        /// </summary>
        void TempExecutor_ScenarioExecutionStep(object sender, Test.BusinessObject.ScenarioExecutionEventArgs e)
        {
            try
            {
                Test.BusinessObject.ScenarioSuiteDefinition scenarioSuite = null;

                if (_view.ScenarioSuiteTree != null)
                {
                    scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
                    if ((scenarioSuite != null) && (e.ScenarioSuiteDefinition != null) && (e.ScenarioDefinition != null) && (e.ScenarioExecution != null))
                    {
                        // The scenario is matched by Id among the suite's top-level scenarios,
                        // which is why re-runs copy the parent scenario's Id onto their temporary
                        // wrapper.
                        Test.BusinessObject.ScenarioDefinition scenario = scenarioSuite.Scenarios.FirstOrDefault(entry => entry.Id == e.ScenarioDefinition.Id);
                        if ((scenario != null) && (!scenario.ScenarioExecutions.Contains(e.ScenarioExecution)))
                        {
                            scenario.ScenarioExecutions.Add(e.ScenarioExecution);
                        }
                        // Called even when no scenario matched the Id, in which case a null
                        // scenario is passed on.
                        this.ManageScenarioExecutionStep(scenarioSuite, scenario);
                    }
                }
            }
            catch (Exception ex)
            {

                ManageException(Shared.ErrorType.Critical, ex);
            }
        }
        #endregion ScenarioSuiteIUtil and ScenarioSuiteExecutor

        #endregion Event Handling
    }
}
