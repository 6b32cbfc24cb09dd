/*
 * Keeps the scenario suite model and its tree view in step while a suite runs, while the user
 * drags elements around and while elements are renamed. Execution-step handlers push the status
 * and joined errors of the running suite, scenario, action or task into RunningElementModel, then
 * refresh the tree and the selected element. The drag handlers reorder or move an element in the
 * suite held by _view.ScenarioSuiteTree, reset the sequences, clear and rebuild the affected tree
 * nodes and reselect the moved element. Moves to another parent and renames first rewrite HL7 and
 * XML function-caller references whose task path starts with the old path, using the names as they
 * stand before the change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Almevan.Server.Interface;
using Almevan.Shared;
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.Json;
using Almevan.Shared.Xml;
using Almevan.Test.BusinessObject;
using Almevan.Shared.Entity;

namespace Almevan.Test.Shared.Presentation {
    public partial class ScenarioEditorControlPresenter : PresenterBase {
        #region Delegates

        // Delegate that allows GUI update from different thread
        protected delegate void DelegateCreateReport();
        /// <summary>
        /// These delegate types let a presenter method be wrapped and passed to _view.InvokeMethod,
        /// as ManageManualTaskValidation does with DelegateManageManualTaskValidation, so the call
        /// re-runs on the thread that owns the view.
        /// </summary>
        protected delegate ScenarioSuiteDefinition DelegateGetScenarioSuite();
        protected delegate void DelegateManageManualTaskValidation(ManualTaskExecution taskExecution);
        protected delegate void DelegateProcessTabDetailVisibility();
        protected delegate void DelegateRefreshSelectedElementInfo(object element);
        protected delegate void DelegateRefreshSuiteSourceTree();
        protected delegate void DelegateSetReportEnabled(bool enable);
        protected delegate void DelegateSetScenarioSuiteChangeStatus(bool isChanged);

        #endregion // Delegates

        #region Methodes

        /// <summary>
        /// Detaching both handlers before dropping the reference stops the old presenter from
        /// calling back into this one; a second call finds null and does nothing.
        /// </summary>
        private void UnregisterValidationDetailPresenter() {
            if (_validationDetailPresenter != null) {
                _validationDetailPresenter.DataChanged -= ValidationDetailPresenter_DataChanged;
                _validationDetailPresenter.ShowProfileDefinition_Clicked -= ValidationDetailPresenter_ShowProfileDefinition_Clicked;

                _validationDetailPresenter = null;
            }
        }

        /// <summary>
        /// Same pattern as UnregisterValidationDetailPresenter, for the execution detail presenter
        /// and its two events.
        /// </summary>
        private void UnregisterExecutionDetailPresenter() {
            if (_executionDetailPresenter != null) {
                _executionDetailPresenter.ExecutionEntryActions_Needed -= ExecutionDetailPresenter_ExecutionEntryActions_Needed;
                _executionDetailPresenter.ShowProfileDefinition_Clicked -= ExecutionDetailPresenter_ShowProfileDefinition_Clicked;

                _executionDetailPresenter = null;
            }
        }

        /// <summary>
        /// Refreshes the ScenarioSuite execution running step.
        /// </summary>
        /// <param name="scenarioSuiteDefinition">The current execution ScenarioSuite.</param>
        private void ManageScenarioSuiteExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition) {
            // A null suite leaves the running model, tree and change status untouched.
            if (scenarioSuiteDefinition != null) {
                ExecutionStatus runningScenarioSuiteStatus = scenarioSuiteDefinition.GetExecutionStatus();
                // Errors are joined one per line; no errors gives an empty string.
                string runningScenarioSuiteErrors = string.Join(Environment.NewLine, scenarioSuiteDefinition.GetExecutionErrors().ToArray());

                // The suite-level overload; the deeper handlers below pass the whole parent chain
                // down to the element that changed.
                RunningElementModel.ReplaceRunningElement(scenarioSuiteDefinition, runningScenarioSuiteStatus, runningScenarioSuiteErrors);

                // Update UI
                RefreshSuiteSourceTree();
                RefreshSelectedElementInfo(scenarioSuiteDefinition);

                // Set ScenarioSuite as updated
                SetScenarioSuiteChangeStatus(true);
            }
        }

        /// <summary>
        /// Refreshes the Scenario execution running step.
        /// </summary>
        /// <param name="scenarioSuiteDefinition">The current execution ScenarioSuite.</param>
        /// <param name="scenarioDefinition">The current execution Scenario.</param>
        private void ManageScenarioExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition) {
            // Every element of the chain must be known, otherwise the step is ignored.
            if (scenarioSuiteDefinition != null && scenarioDefinition != null) {
                ExecutionStatus runningScenarioStatus = scenarioDefinition.GetExecutionStatus();
                string runningScenarioErrors = string.Join(Environment.NewLine, scenarioDefinition.GetExecutionErrors(string.Empty).ToArray());

                RunningElementModel.ReplaceRunningElement(scenarioSuiteDefinition, scenarioDefinition, runningScenarioStatus, runningScenarioErrors);

                // Update UI
                RefreshSuiteSourceTree();
                // The scenario, not the suite, becomes the element whose info is refreshed.
                RefreshSelectedElementInfo(scenarioDefinition);

                // Set ScenarioSuite as updated
                SetScenarioSuiteChangeStatus(true);
            }
        }

        /// <summary>
        /// Refreshes the Action execution running step.
        /// </summary>
        /// <param name="scenarioSuiteDefinition">The current execution ScenarioSuite.</param>
        /// <param name="scenarioDefinition">The current execution Scenario.</param>
        /// <param name="actionDefinition">The current execution Action.</param>
        private void ManageActionExecutionStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ActionDefinition actionDefinition) {
            // Suite, scenario and action must all be non-null before the action status is
            // recorded.
            if (scenarioSuiteDefinition != null && scenarioDefinition != null && actionDefinition != null) {
                ExecutionStatus runningActionStatus = actionDefinition.GetExecutionStatus();
                string runningActionErrors = string.Join(Environment.NewLine, actionDefinition.GetExecutionErrors(string.Empty).ToArray());

                RunningElementModel.ReplaceRunningElement(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, runningActionStatus, runningActionErrors);

                // Update UI
                RefreshSuiteSourceTree();
                RefreshSelectedElementInfo(actionDefinition);

                // Set ScenarioSuite as updated
                SetScenarioSuiteChangeStatus(true);
            }
        }

        /// <summary>
        /// Refreshes the Task execution running step.
        /// </summary>
        /// <param name="scenarioSuiteDefinition">The current execution ScenarioSuite.</param>
        /// <param name="scenarioDefinition">The current execution Scenario.</param>
        /// <param name="actionDefinition">The current execution Action.</param>
        /// <param name="taskDefinition">The current execution Task.</param>
        private void ManageTaskExecutionsStep(ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioDefinition scenarioDefinition, ActionDefinition actionDefinition, BaseTaskDefinition taskDefinition) {
            // All four levels must be present; the task is then recorded under its action,
            // scenario and suite.
            if (scenarioSuiteDefinition != null && scenarioDefinition != null && actionDefinition != null && taskDefinition != null) {
                ExecutionStatus runningTaskStatus = taskDefinition.GetExecutionStatus();
                string runningTaskErrors = string.Join(Environment.NewLine, taskDefinition.GetExecutionErrors(string.Empty).ToArray());

                RunningElementModel.ReplaceRunningElement(scenarioSuiteDefinition, scenarioDefinition, actionDefinition, taskDefinition, runningTaskStatus, runningTaskErrors);

                // Update UI
                RefreshSuiteSourceTree();
                RefreshSelectedElementInfo(taskDefinition);

                // Set ScenarioSuite as updated
                SetScenarioSuiteChangeStatus(true);
            }
        }

        /// <summary>
        /// A scenario dropped on another scenario node is reordered relative to it; dropped on any
        /// other node it is moved to the end of the suite. Sequence is used as the list index, so
        /// the list must match the sequences before the move, and ResetChildrenSequence restores
        /// that afterwards.
        /// </summary>
        private void DragScenario(TreeNode sourceScenarioNode, TreeNode targetNode, ScenarioSuiteNodeDragEventArgs e) {
            var scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
            var sourceScenario = sourceScenarioNode.Tag as ScenarioDefinition;

            var sourceScenarioParentNode = sourceScenarioNode.Parent;

            if (TreeViewModel.IsScenarioNode(targetNode)) {
                // Reordering in same parent
                var targetScenario = targetNode.Tag as ScenarioDefinition;

                // Example: A(0), B(1), C(2), D(3); dragging A below C gives old 0, new 2+1=3, and
                // Move yields B, C, A, D. Dragging D above B gives old 3, new 1, and Move yields
                // A, D, B, C.
                int oldIndex = sourceScenario.Sequence;
                int newIndex = targetScenario.Sequence;
                if (e.DropBelowNode) {
                    newIndex++;
                }

                // Equal indexes mean the drop lands where the scenario already is.
                if (oldIndex != newIndex) {
                    scenarioSuite.Scenarios.Move(oldIndex, newIndex);
                }
            } else {
                // Add the entity in the scenario suite list
                scenarioSuite.Scenarios.Remove(sourceScenario);
                // Remove then Add puts the scenario last; if it was not in the list, Remove does
                // nothing and it is simply appended.
                scenarioSuite.Scenarios.Add(sourceScenario);
            }

            // Reset the sequence numbers
            scenarioSuite.ResetChildrenSequence(false);

            // Processing the ScenarioSuite to update the tree
            sourceScenarioParentNode.Nodes.Clear();
            // The old child nodes were cleared, so the dragged TreeNode no longer exists; the
            // selection that follows is looked up again by its definition.
            _view.ScenarioSuiteTree.ProcessScenarioSuite(sourceScenarioParentNode, scenarioSuite);

            // Keep the dragged node selected
            _view.SelectedSuiteSourceNode = _view.ScenarioSuiteTree.FindNodeInTree<ScenarioDefinition>(sourceScenario);

            // Set Scenario Suite as updated
            SetScenarioSuiteChangeStatus(true);
        }

        /// <summary>
        /// An action dropped on an action node is placed relative to it within that action's
        /// scenario; dropped on a scenario node it is appended to that scenario. A move to another
        /// scenario also rewrites function-caller paths, may reassign the Id, and rebuilds both
        /// scenario nodes.
        /// </summary>
        private void DragAction(TreeNode sourceActionNode, TreeNode targetNode, ScenarioSuiteNodeDragEventArgs e) {
            var scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
            var sourceAction = sourceActionNode.Tag as ActionDefinition;

            var sourceActionParentNode = sourceActionNode.Parent;
            // The out parameter receives the scenario that currently owns the dragged action.
            ActionDefinition.FindActionParent(sourceAction, out var sourceScenarioParent, scenarioSuite);

            TreeNode targetParentNode = null;
            ScenarioDefinition targetScenarioParent = null;
            ActionDefinition targetAction = null;
            if (TreeViewModel.IsActionNode(targetNode)) {
                targetAction = targetNode.Tag as ActionDefinition;
                ActionDefinition.FindActionParent(targetAction, out targetScenarioParent, scenarioSuite);
                targetParentNode = targetNode.Parent;
            }
            else {
                // A non-action target is taken as a scenario node, and that node itself becomes
                // the parent to rebuild.
                targetScenarioParent = targetNode.Tag as ScenarioDefinition;
                targetParentNode = targetNode;
            }

            // Reference comparison: the same scenario instance means a reorder rather than a move.
            if (targetScenarioParent == sourceScenarioParent) {
                // Reordering in same parent
                if (targetAction == null) {
                    // Dropping on its own scenario node sends the action to the end of that
                    // scenario.
                    sourceScenarioParent.Actions.Remove(sourceAction);
                    targetScenarioParent.Actions.Add(sourceAction);
                }
                else {
                    // Same index arithmetic as in DragScenario, traced through
                    // ListExtensions.Move.
                    int oldIndex = sourceAction.Sequence;
                    int newIndex = targetAction.Sequence;
                    if (e.DropBelowNode) {
                        newIndex++;
                    }

                    if (oldIndex != newIndex) {
                        targetScenarioParent.Actions.Move(oldIndex, newIndex);
                    }
                }
            }
            else {
                // The action name is kept; only the scenario part of the path changes, so
                // references to the action under its old scenario are redirected to the new one.
                var oldTaskPath = FunctionCaller.GetTaskPath(sourceScenarioParent.Name, sourceAction.Name);
                var newTaskPath = FunctionCaller.GetTaskPath(targetScenarioParent.Name, sourceAction.Name);
                // Runs over the whole suite; task paths under this action share the prefix and are
                // rewritten too.
                RenameFunctionCallerTaskPath(scenarioSuite, oldTaskPath, newTaskPath);

                // Check if the name in not already used in the target
                if (targetScenarioParent.ContainsAction && targetScenarioParent.Actions.Any(p => p.Id == sourceAction.Id)) {
                    // Only the Id is compared; on a clash the moved action gets the Id returned by
                    // GetNextActionId for the target scenario.
                    sourceAction.Id = ActionDefinition.GetNextActionId(targetScenarioParent);
                }

                // Add the entitiy to the new scenario
                sourceScenarioParent.Actions.Remove(sourceAction);
                targetScenarioParent.Actions.Add(sourceAction);

                // The source scenario lost a child, so its node is rebuilt here; the target node
                // is rebuilt below for both branches.
                sourceActionParentNode.Nodes.Clear();
                _view.ScenarioSuiteTree.ProcessScenario(sourceActionParentNode, sourceScenarioParent);
            }

            // Reset the sequence numbers
            targetScenarioParent.ResetChildrenSequence(false);

            // Processing the Scenario to update the tree
            targetParentNode.Nodes.Clear();
            // Rebuilding from the model after ResetChildrenSequence shows the new order and
            // sequences.
            _view.ScenarioSuiteTree.ProcessScenario(targetParentNode, targetScenarioParent);

            // Keep the dragged node selected
            _view.SelectedSuiteSourceNode = _view.ScenarioSuiteTree.FindNodeInTree<ActionDefinition>(sourceAction);

            SetScenarioSuiteChangeStatus(true);
        }

        /// <summary>
        /// Task counterpart of DragAction: a task node target means place relative to that task, an
        /// action node target means append to that action, and a different parent action triggers
        /// path rewriting, Id reassignment and a rebuild of both action nodes.
        /// </summary>
        private void DragTask(TreeNode sourceTaskNode, TreeNode targetNode, ScenarioSuiteNodeDragEventArgs e) {
            var scenarioSuite = _view.ScenarioSuiteTree.ScenarioSuite;
            var sourceTask = sourceTaskNode.Tag as BaseTaskDefinition;

            var sourceTaskParentNode = sourceTaskNode.Parent;
            // Both the owning action and the owning scenario of the dragged task are resolved from
            // the suite.
            BaseTaskDefinition.FindTaskParent(sourceTask, out var sourceActionParent, out var sourceScenarioParent, scenarioSuite);

            TreeNode targetParentNode = null;
            BaseTaskDefinition targetTask = null;
            ActionDefinition targetActionParent = null;
            ScenarioDefinition targetScenarioParent = null;
            if (TreeViewModel.IsTaskNode(targetNode)) {
                targetTask = targetNode.Tag as BaseTaskDefinition;
                BaseTaskDefinition.FindTaskParent(targetTask, out targetActionParent, out targetScenarioParent, scenarioSuite);
                targetParentNode = targetNode.Parent;
            }
            else {
                targetActionParent = targetNode.Tag as ActionDefinition;
                // Dropping on an action node resolves its scenario so the new task path can be
                // built.
                ActionDefinition.FindActionParent(targetActionParent, out targetScenarioParent, scenarioSuite);
                targetParentNode = targetNode;
            }

            // Parents are compared at action level only; two different actions always mean a move.
            if (targetActionParent == sourceActionParent) {
                // Reordering in same parent
                if (targetTask == null) {
                    sourceActionParent.Tasks.Remove(sourceTask);
                    targetActionParent.Tasks.Add(sourceTask);
                }
                else {
                    int oldIndex = sourceTask.Sequence;
                    int newIndex = targetTask.Sequence;
                    if (e.DropBelowNode) {
                        newIndex++;
                    }

                    if (oldIndex != newIndex) {
                        targetActionParent.Tasks.Move(oldIndex, newIndex);
                    }
                }
            }
            else {
                var oldTaskPath = FunctionCaller.GetTaskPath(sourceScenarioParent.Name, sourceActionParent.Name, sourceTask.Name);
                // If no scenario was found for the target action, the source scenario name is used
                // in the new path.
                var newTaskPath = FunctionCaller.GetTaskPath((targetScenarioParent ?? sourceScenarioParent).Name, targetActionParent.Name, sourceTask.Name);
                RenameFunctionCallerTaskPath(scenarioSuite, oldTaskPath, newTaskPath);

                // Check if the name in not already used in the target
                if (targetActionParent.ContainsTask && targetActionParent.GetTaskById(sourceTask.Id) != null) {
                    // As with actions, an Id already present in the target action is replaced by
                    // GetNextTaskId for that action.
                    sourceTask.Id = BaseTaskDefinition.GetNextTaskId(targetActionParent);
                }

                // Add the entitiy to the new scenario
                sourceActionParent.Tasks.Remove(sourceTask);
                targetActionParent.Tasks.Add(sourceTask);

                sourceTaskParentNode.Nodes.Clear();
                // The source action node is rebuilt because its task list shrank.
                _view.ScenarioSuiteTree.ProcessAction(sourceTaskParentNode, sourceActionParent);
            }

            // Reset the sequence numbers
            targetActionParent.ResetChildrenSequence();

            // Processing the Action to update the tree
            targetParentNode.Nodes.Clear();
            // Unlike the scenario level, ResetChildrenSequence is called here without an argument.
            _view.ScenarioSuiteTree.ProcessAction(targetParentNode, targetActionParent);

            // Keep the dragged node selected
            _view.SelectedSuiteSourceNode = _view.ScenarioSuiteTree.FindNodeInTree<BaseTaskDefinition>(sourceTask);

            SetScenarioSuiteChangeStatus(true);
        }

        /// <summary>
        /// Returns false, showing a warning, when any scenario in the suite already has the new
        /// name; the check is exact and includes the scenario itself, so renaming to the current
        /// name also warns. Null arguments return false silently.
        /// </summary>
        private bool RenameScenario(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario, string newScenarioName) {
            if (scenarioSuite != null && scenario != null) {
                if (scenarioSuite.Scenarios.Any(entry => entry.Name == newScenarioName)) {
                    var warningTitle = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControl_RenameScenarioNameAlreadyExists");
                    var warningMessage = String.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_RenameScenarioNameAlreadyExists"), newScenarioName);
                    ((IBaseView)_view).ShowWarning(new WarningMessage(warningTitle, warningMessage));
                    return false;
                }

                // Both paths are built before scenario.Name changes, since the old path must be
                // made from the current name.
                var oldTaskPath = FunctionCaller.GetTaskPath(scenario.Name);
                var newTaskPath = FunctionCaller.GetTaskPath(newScenarioName);
                RenameFunctionCallerTaskPath(scenarioSuite, oldTaskPath, newTaskPath);

                scenario.Name = newScenarioName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same rules as RenameScenario, with uniqueness checked only among the actions of the
        /// given scenario.
        /// </summary>
        private bool RenameAction(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario, ActionDefinition action, string newActionName) {
            if (scenarioSuite != null && scenario != null && action != null) {
                if (scenario.Actions.Any(entry => entry.Name == newActionName)) {
                    var warningTitle = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControl_RenameActionNameAlreadyExists");
                    var warningMessage = String.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_RenameActionNameAlreadyExists"), newActionName);
                    ((IBaseView)_view).ShowWarning(new WarningMessage(warningTitle, warningMessage));
                    return false;
                }

                // Paths keep the scenario name and swap only the action part.
                var oldTaskPath = FunctionCaller.GetTaskPath(scenario.Name, action.Name);
                var newTaskPath = FunctionCaller.GetTaskPath(scenario.Name, newActionName);
                RenameFunctionCallerTaskPath(scenarioSuite, oldTaskPath, newTaskPath);

                action.Name = newActionName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uniqueness is checked only among the tasks of the given action; the task path then
        /// changes only in its last part.
        /// </summary>
        private bool RenameTask(ScenarioSuiteDefinition scenarioSuite, ScenarioDefinition scenario, ActionDefinition action, BaseTaskDefinition task, string newTaskName) {
            if (scenarioSuite != null && scenario != null && action != null && task != null) {
                if (action.Tasks.Any(entry => entry.Name == newTaskName)) {
                    var warningTitle = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControl_RenameTaskNameAlreadyExists");
                    var warningMessage = String.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControl_RenameTaskNameAlreadyExists"), newTaskName);
                    ((IBaseView)_view).ShowWarning(new WarningMessage(warningTitle, warningMessage));
                    return false;
                }

                var oldTaskPath = FunctionCaller.GetTaskPath(scenario.Name, action.Name, task.Name);
                var newTaskPath = FunctionCaller.GetTaskPath(scenario.Name, action.Name, newTaskName);
                RenameFunctionCallerTaskPath(scenarioSuite, oldTaskPath, newTaskPath);

                task.Name = newTaskName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces the suite's environment list, then prunes variables of environments no longer
        /// present. If the active environment is null or not in the new list, the first one becomes
        /// active, or null when the list is empty, and variables are updated to it.
        /// </summary>
        private void UpdateEnvironments(IEnumerable<DevelopmentEnvironment> environments) {
            _view.ScenarioSuiteTree.ScenarioSuite.Environments = environments.ToList();
            _view.ScenarioSuiteTree.ScenarioSuite.PruneEnvironmentsInVariables();

            if (_view.ScenarioSuiteTree.ScenarioSuite.ActiveEnvironment == null ||
                !_view.ScenarioSuiteTree.ScenarioSuite.Environments.Contains(_view.ScenarioSuiteTree.ScenarioSuite.ActiveEnvironment)) {
                _view.ScenarioSuiteTree.ScenarioSuite.ActiveEnvironment = _view.ScenarioSuiteTree.ScenarioSuite.Environments.FirstOrDefault();
                _view.ScenarioSuiteTree.ScenarioSuite.SetActiveEnvironmentInVariables();
            }

            // The view receives the suite's list after the possible change of active environment.
            _view.Environments = _view.ScenarioSuiteTree.ScenarioSuite.Environments;
        }

        /// <summary>
        /// Manages the manual task.
        /// </summary>
        /// <param name="taskExecution">The ManualTaskExecution.</param>
        private void ManageManualTaskValidation(ManualTaskExecution taskExecution) {
            try {
                // When called off the UI thread, the method re-invokes itself through the view and
                // returns, so the dialog is shown once and only on the UI thread.
                if (_view.InvokeMethodRequired) {
                    _view.InvokeMethod(new DelegateManageManualTaskValidation(ManageManualTaskValidation), taskExecution);
                    return;
                }

                // Pass-up the event to the editor page
                _view.ShowCheckListValidationDialog(taskExecution);
            }
            catch (Exception ex) {
                // Exceptions are handed to ManageException rather than thrown back to the calling
                // thread.
                ManageException(ex);
            }
        }

        /// <summary>
        /// Check if the provided tab is allowed based on the Scenario Suite variables definition.
        /// If not, return the first tab in the provided hashset.
        /// </summary>
        /// <param name="selectedTab">The user selected tab.</param>
        /// <param name="allowedTabs">The list of allowed tabs.</param>
        /// <returns>If the user selected tab is allowed, returns it, else returns the first tab in the provided hashset.</returns>
        private static ScenarioEditorTabPage GetAllowedTabOrDefault(ScenarioEditorTabPage selectedTab, HashSet<ScenarioEditorTabPage> allowedTabs) {
            // A HashSet has no defined order, so the fallback is whichever tab it enumerates
            // first; an empty set yields the type's default value.
            if (!allowedTabs.Contains(selectedTab)) {
                return allowedTabs.FirstOrDefault();
            }

            return selectedTab;
        }

        /// <summary>
        /// Walks suite, scenarios, actions and tasks, collecting every property match of
        /// FunctionCaller.PATTERN_FUNCTION; the Contains checks skip levels with no children.
        /// </summary>
        private static List<ObjectPropertyMatchPatternArgs> GetTasksUsingFunctionCaller(ScenarioSuiteDefinition scenarioSuite) {
            List<ObjectPropertyMatchPatternArgs> tasksUsingFunctionCaller = new List<ObjectPropertyMatchPatternArgs>();

            if (scenarioSuite.ContainsScenario) {
                foreach (var scenario in scenarioSuite.Scenarios) {
                    if (scenario.ContainsAction) {
                        foreach (var action in scenario.Actions) {
                            if (action.ContainsTask) {
                                foreach (var task in action.Tasks) {
                                    tasksUsingFunctionCaller.AddRange(task.GetMatchesArgs(FunctionCaller.PATTERN_FUNCTION, true));
                                }
                            }
                        }
                    }
                }
            }

            return tasksUsingFunctionCaller;
        }

        /// <summary>
        /// Returns true at the first HL7 or XML function call whose task path starts with the
        /// searched path; other function names are ignored.
        /// </summary>
        private static bool FindTaskPathInFunctionCaller(ScenarioSuiteDefinition scenarioSuite, string taskPathToFind) {
            bool pathHasBeenFound = false;

            var allTasksUsingFunctionCaller = GetTasksUsingFunctionCaller(scenarioSuite);
            foreach (var propertyUsingFunctionCaller in allTasksUsingFunctionCaller) {
                if (propertyUsingFunctionCaller.Matches != null) {
                    foreach (Match propertyMatch in propertyUsingFunctionCaller.Matches) {
                        var functionName = propertyMatch.Groups["FunctionName"].Value;
                        var parameters = propertyMatch.Groups["Parameters"].Value;
                        if (functionName == "HL7") {
                            pathHasBeenFound = FindTaskPathInFunctionCallerER7(propertyUsingFunctionCaller, parameters, taskPathToFind);
                        }
                        else if (functionName == "XML") {
                            pathHasBeenFound = FindTaskPathInFunctionCallerXML(propertyUsingFunctionCaller, parameters, taskPathToFind);
                        }

                        if (pathHasBeenFound) {
                            // Exit both loop once we found it
                            return pathHasBeenFound;
                        }
                    }
                }
            }

            return pathHasBeenFound;
        }

        private static bool FindTaskPathInFunctionCallerER7(ObjectPropertyMatchPatternArgs propertyUsingFunctionCaller, string parameters, string taskPathToFind) {
            FunctionCallerHL7Parameters functionCallerParameters = new FunctionCallerHL7Parameters(parameters);
            // A prefix check, so a call aimed at a task also matches a search for its scenario or
            // action path.
            return functionCallerParameters.TaskPath.IsSet && functionCallerParameters.TaskPath.ToString().StartsWith(taskPathToFind);
        }

        private static bool FindTaskPathInFunctionCallerXML(ObjectPropertyMatchPatternArgs propertyUsingFunctionCaller, string parameters, string taskPathToFind) {
            FunctionCallerXMLParameters functionCallerParameters = new FunctionCallerXMLParameters(parameters);
            return functionCallerParameters.TaskPath.IsSet && functionCallerParameters.TaskPath.ToString().StartsWith(taskPathToFind);
        }

        /// <summary>
        /// Matches are collected before any property is rewritten, and each rewrite replaces only
        /// the text of its own matched token.
        /// </summary>
        private static void RenameFunctionCallerTaskPath(ScenarioSuiteDefinition scenarioSuite, string oldTaskPath, string newTaskPath) {
            var allTasksUsingFunctionCaller = GetTasksUsingFunctionCaller(scenarioSuite);
            foreach (var propertyUsingFunctionCaller in allTasksUsingFunctionCaller) {
                if (propertyUsingFunctionCaller.Matches != null) {
                    foreach (Match propertyMatch in propertyUsingFunctionCaller.Matches) {
                        var functionName = propertyMatch.Groups["FunctionName"].Value;
                        var parameters = propertyMatch.Groups["Parameters"].Value;
                        if (functionName == "HL7") {
                            RenameFunctionCallerER7TaskPath(propertyUsingFunctionCaller, propertyMatch, parameters, oldTaskPath, newTaskPath);
                        }
                        else if (functionName == "XML") {
                            RenameFunctionCallerXMLTaskPath(propertyUsingFunctionCaller, propertyMatch, parameters, oldTaskPath, newTaskPath);
                        }
                    }
                }
            }
        }

        private static void RenameFunctionCallerER7TaskPath(ObjectPropertyMatchPatternArgs propertyUsingFunctionCaller, Match propertyMatch, string parameters, string oldTaskPath, string newTaskPath) {
            FunctionCallerHL7Parameters functionCallerParameters = new FunctionCallerHL7Parameters(parameters);
            // Only calls with a set task path beginning with the old path are changed;
            // string.Replace then swaps every occurrence of the old path inside it.
            if (functionCallerParameters.TaskPath.IsSet && functionCallerParameters.TaskPath.ToString().StartsWith(oldTaskPath)) {
                functionCallerParameters.TaskPath = new FunctionCallerTaskPath(functionCallerParameters.TaskPath.ToString().Replace(oldTaskPath, newTaskPath));

                // The whole matched text is replaced by the text the updated parameters object
                // produces.
                var oldCallingTokenString = propertyMatch.Value;
                var newCallingTokenString = functionCallerParameters.ToString();

                // The property is found by name through reflection; a missing property, a
                // non-string value or an empty value leaves the object unchanged.
                var type = propertyUsingFunctionCaller.TheObject.GetType();
                var property = type.GetProperty(propertyUsingFunctionCaller.PropertyName);
                if (property != null) {
                    var value = property.GetValue(propertyUsingFunctionCaller.TheObject, null) as string;
                    if (!String.IsNullOrEmpty(value)) {
                        // Replace changes every identical token in the value, so repeated calls in
                        // one property are all rewritten.
                        var newValue = value.Replace(oldCallingTokenString, newCallingTokenString);
                        property.SetValue(propertyUsingFunctionCaller.TheObject, newValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// XML counterpart of RenameFunctionCallerER7TaskPath, with the same conditions and
        /// replacement steps.
        /// </summary>
        private static void RenameFunctionCallerXMLTaskPath(ObjectPropertyMatchPatternArgs propertyUsingFunctionCaller, Match propertyMatch, string parameters, string oldTaskPath, string newTaskPath) {
            FunctionCallerXMLParameters functionCallerParameters = new FunctionCallerXMLParameters(parameters);
            if (functionCallerParameters.TaskPath.IsSet && functionCallerParameters.TaskPath.ToString().StartsWith(oldTaskPath)) {
                functionCallerParameters.TaskPath = new FunctionCallerTaskPath(functionCallerParameters.TaskPath.ToString().Replace(oldTaskPath, newTaskPath));

                var oldCallingTokenString = propertyMatch.Value;
                var newCallingTokenString = functionCallerParameters.ToString();

                var type = propertyUsingFunctionCaller.TheObject.GetType();
                var property = type.GetProperty(propertyUsingFunctionCaller.PropertyName);
                if (property != null) {
                    var value = property.GetValue(propertyUsingFunctionCaller.TheObject, null) as string;
                    if (!String.IsNullOrEmpty(value)) {
                        var newValue = value.Replace(oldCallingTokenString, newCallingTokenString);
                        property.SetValue(propertyUsingFunctionCaller.TheObject, newValue, null);
                    }
                }
            }
        }

        #endregion // Methodes
    }

    /// <summary>
    /// Extension used by the drag handlers to reposition one element inside a child list.
    /// </summary>
    public static class ListExtensions {
        // move an item into newIndex; items inbetween are displaced
        public static void Move<T>(this List<T> list, int oldIndex, int newIndex) {
            // Out-of-range indexes throw from the list indexer or from Insert.
            T movingItem = list[oldIndex];
            list.RemoveAt(oldIndex);

            // After RemoveAt, items past oldIndex shift down one. Example: A, B, C with old 0, new
            // 3: removing gives B, C, newIndex becomes 2, and inserting at 2 gives B, C, A.
            if (newIndex > oldIndex) { // offset because new item will be added at index - 1
                newIndex--;
            }

            list.Insert(newIndex, movingItem);
        }
    }
}
