/*
 * Runs scenario suite elements on an executor, refreshes the detail tabs for the selected tree
 * node, saves execution reports, and copies and pastes suite elements through the clipboard as XML
 * text. Methods that touch the view first check _view.InvokeMethodRequired and, when it is set,
 * call themselves again through _view.InvokeMethod. That lets them be called from the thread
 * running the execution and from the helper thread started once a run returns. The selected tree
 * node drives ProcessTabDetailVisibility, which creates and subscribes detail presenters on first
 * need and unregisters the ones that do not apply. Pasting parses the clipboard XML back into a
 * definition, renames it and gives it a new id, then inserts it into the model list and the tree
 * at the same index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.BusinessObject.Util;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Test.Shared.Presentation
{
  public partial class ScenarioEditorControlPresenter : PresenterBase
  {
    /// <summary>
    /// Resets the editor to an empty state; nothing is done when the view has no scenario suite
    /// tree.
    /// </summary>
    private void CloseScenarioSuite()
    {
      try
      {
        if (_view.ScenarioSuiteTree != null)
        {
          _view.ScenarioSuiteTree.Clear();

          // Drops the per-node tab memory, since its keys are tree nodes that were just removed.
          _tabSelection.Clear();
          SetScenarioSuiteChangeStatus(false);
          _currentScenarioSuiteFile = null;
          _view.UpdateFileNameHeader(string.Empty);
          _runningThread = null;
          // Drops the previous executor so CreateReport, which needs _executor, has no results to
          // report on.
          ClearExecutor();
          // With the tree empty no node is selected, so this call hides and unregisters every
          // detail panel.
          ProcessTabDetailVisibility();
          _view.SaveEnabled = false;
          _view.SaveAsEnabled = false;
        }
      }
      catch (Exception exception) { ManageException(ErrorType.Error, exception); }
    }
    /// <summary>
    /// Runs the suite, or one scenario, action or task of it, depending on the runtime type of
    /// definitionObject. Nothing runs when scenarioSuiteDefinition is null.
    /// useTempScenarioSuiteExecutorHandler chooses between the TempExecutor_* and
    /// ScenarioSuiteExecutor_* step handlers; the check-list validation handler is wired in both
    /// cases.
    /// </summary>
    private void ThreadStartExecution(ScenarioSuiteDefinition scenarioSuiteDefinition, object definitionObject,
      bool useTempScenarioSuiteExecutorHandler
    )
    {
      try
      {
        // A previous executor is released before a new one is built, so each run starts with a
        // fresh executor and a fresh report source.
        ClearExecutor();
        if (scenarioSuiteDefinition != null)
        {
          _executor = new ScenarioSuiteExecutor();

          if (useTempScenarioSuiteExecutorHandler)
          {
            _executor.ShowCheckListValidationNeeded += new EventHandler<TaskExecutionEventArgs>(ScenarioSuiteExecutor_ShowCheckListValidationNeeded);
            _executor.ScenarioSuiteExecutionStep += new EventHandler<ScenarioSuiteExecutionEventArgs>(TempExecutor_ScenarioSuiteExecutionStep);
            _executor.ScenarioExecutionStep += new EventHandler<ScenarioExecutionEventArgs>(TempExecutor_ScenarioExecutionStep);
            _executor.ActionExecutionStep += new EventHandler<ActionExecutionEventArgs>(TempExecutor_ActionExecutionStep);
            _executor.TaskExecutionStep += new EventHandler<TaskExecutionEventArgs>(TempExecutor_TaskExecutionStep);
          }
          else
          {
            _executor.ShowCheckListValidationNeeded += new EventHandler<TaskExecutionEventArgs>(ScenarioSuiteExecutor_ShowCheckListValidationNeeded);
            _executor.ScenarioSuiteExecutionStep += new EventHandler<ScenarioSuiteExecutionEventArgs>(ScenarioSuiteExecutor_ScenarioSuiteExecutionStep);
            _executor.ScenarioExecutionStep += new EventHandler<ScenarioExecutionEventArgs>(ScenarioSuiteExecutor_ScenarioExecutionStep);
            _executor.ActionExecutionStep += new EventHandler<ActionExecutionEventArgs>(ScenarioSuiteExecutor_ActionExecutionStep);
            _executor.TaskExecutionStep += new EventHandler<TaskExecutionEventArgs>(ScenarioSuiteExecutor_TaskExecutionStep);
          }
          // A suite or a scenario only runs when it has children (ContainsScenario,
          // ContainsAction), and an action only runs when it has tasks; a task is always run.
          if (definitionObject is ScenarioSuiteDefinition)
          {
            if (scenarioSuiteDefinition.ContainsScenario)
            {
              if (_executor != null)
                _executor.RunScenarioSuite(scenarioSuiteDefinition);
              else
                ScenarioSuiteExecutor_ScenarioSuiteExecutionStep(this,
                  new ScenarioSuiteExecutionEventArgs(scenarioSuiteDefinition, null));
            }
          }
          else if (definitionObject is ScenarioDefinition)
          {
            ScenarioDefinition scenario = (ScenarioDefinition)definitionObject;
            if (scenario.ContainsAction)
            {
              if (_executor != null)
                _executor.RunScenario(scenarioSuiteDefinition, scenario);
              else
                ScenarioSuiteExecutor_ScenarioSuiteExecutionStep(this,
                  new ScenarioSuiteExecutionEventArgs(scenarioSuiteDefinition, null));
            }
          }
          else if (definitionObject is ActionDefinition)
          {
            ActionDefinition action = (ActionDefinition)definitionObject;
            // The executor needs the containing scenario as well as the action, so it is looked up
            // inside the suite.
            ActionDefinition.FindActionParent(action, out var parentScenario, scenarioSuiteDefinition);
            if (action.ContainsTask)
            {
              if (_executor != null)
                _executor.RunAction(scenarioSuiteDefinition, parentScenario, action);
              else
                ScenarioSuiteExecutor_ScenarioSuiteExecutionStep(this,
                  new ScenarioSuiteExecutionEventArgs(scenarioSuiteDefinition, null));
            }
          }
          else if (definitionObject is BaseTaskDefinition)
          {
            BaseTaskDefinition task = (BaseTaskDefinition)definitionObject;
            // A task run needs both its containing action and scenario, found by searching the
            // suite.
            BaseTaskDefinition.FindTaskParent(task, out var parentAction, out var parentScenario,
              scenarioSuiteDefinition);
            if (_executor != null)
              _executor.RunTask(scenarioSuiteDefinition, parentScenario, parentAction, task);
            else
              ScenarioSuiteExecutor_ScenarioSuiteExecutionStep(this,
                new ScenarioSuiteExecutionEventArgs(scenarioSuiteDefinition, null));
          }
          // Runs once the Run* call above has returned. The work goes to a separate thread, and
          // both methods it calls marshal themselves onto the UI thread.
          new Thread(new ThreadStart(ThreadExecutionFinished)).Start();
        }
      }
      catch (Exception exception) { ManageException(ErrorType.Error, exception); }
    }
    /// <summary>
    /// Refreshes the detail tabs so the new execution results can show, then enables the report
    /// command. Errors are only logged here, because this runs on a background thread.
    /// </summary>
    private void ThreadExecutionFinished()
    {
      try
      {
        ProcessTabDetailVisibility();
        SetReportEnabled(true);
      }
      catch (Exception exception) { ErrorUtil.LogError(exception); }
    }
    /// <summary>
    /// Marshals to the UI thread when needed and then sets the view's report command state.
    /// </summary>
    private void SetReportEnabled(bool enable)
    {
      try
      {
        if (_view.InvokeMethodRequired)
          _view.InvokeMethod(new DelegateSetReportEnabled(SetReportEnabled), enable);
        else
          _view.ReportEnabled = enable;
      }
      catch (Exception exception) { ManageException(exception); }
    }
    /// <summary>
    /// Saves a report of the last execution to a file the user picks, then opens it. Nothing
    /// happens when there is no executor or it holds no suite.
    /// </summary>
    private void CreateReport()
    {
      try
      {
        if (_view.InvokeMethodRequired)
          _view.InvokeMethod(new DelegateCreateReport(CreateReport), new object[] { });
        else
        {
          if (_executor != null && _executor.ScenarioSuite != null)
          {
            string title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlSavingReport");

            // The default file name is the suite name with the default scenario suite extension
            // removed, put into a localized pattern.
            string fileName = FileUtil.RemoveFileExtension(_view.ScenarioSuiteTree.ScenarioSuite.Name,
              DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.ScenarioSuite));
            fileName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlReportDefaultFilename"),
              fileName);
            SaveDialogResult saveFileName = _view.ShowSaveDialog(title, DocumentPackageType.Report, fileName);
            // A null result or an empty path means the save dialog was cancelled.
            if (saveFileName != null && !string.IsNullOrEmpty(saveFileName.LocalFullName))
            {
              string specificTitle = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlTargetFileInUse");
              string specificMessage = ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlTargetFileInUse");

              // Keeps asking the user until the target file is free; choosing Cancel leaves
              // without writing a report.
              while (FileUtil.FileInUse(saveFileName.LocalFullName))
              {
                if (_view.ShowQuestion(new QuestionMessage(specificTitle, specificMessage, MessageBoxButton.CancelRetry)) == System.Windows.Forms.DialogResult.Cancel)
                {
                  return;
                }
              }

              // Falls back to true when the setting is missing.
              bool replaceWithTimestamp = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.ExecutionShowTimestampForReplaceMessage, true);
              Almevan.Report.ScenarioSuite.ScenarioSuiteReport.CreateReport(saveFileName.LocalFullName,
                _executor.ScenarioSuite, replaceWithTimestamp);

              // The report is written to the local path first; a library save also imports that
              // file. An import failure shows a warning and is logged, and the local report is
              // still opened.
              if (saveFileName.UseLibrary)
              {
                try { DocumentLibraryUtil.Instance.ImportOrReplaceDocument(saveFileName.SaveEntry); }
                catch (GenericException genericException)
                {
                  _view.ShowError(new ErrorMessage(ErrorType.Warning, genericException.Title, genericException.Message,
                    null));
                  ErrorUtil.LogError(genericException);
                }
              }
              // Opens the report through the shell, so the program associated with the file type
              // shows it.
              System.Diagnostics.Process.Start(saveFileName.LocalFullName);
            }
          }
        }
      }
      catch (Exception exception) { ManageException(exception); }
    }
    /// <summary>
    /// Sets the tree's unsaved-changes flag and lets the view refresh how it shows that state. The
    /// view is still refreshed when there is no tree.
    /// </summary>
    private void SetScenarioSuiteChangeStatus(bool isChanged)
    {
      try
      {
        if (_view.InvokeMethodRequired)
          _view.InvokeMethod(new DelegateSetScenarioSuiteChangeStatus(SetScenarioSuiteChangeStatus), new object[] { isChanged });
        else
        {
          if (_view.ScenarioSuiteTree != null)
          {
            _view.ScenarioSuiteTree.IsScenarioSuiteChanged = isChanged;
          }

          _view.UpdateScenarioSuiteChangeStatus();
        }
      }
      catch (Exception exception) { ManageException(exception); }
    }
    /// <summary>
    /// Returns the suite held by the tree, reading it on the UI thread. When marshalling, the value
    /// comes back through InvokeMethod's return value.
    /// </summary>
    private ScenarioSuiteDefinition GetScenarioSuite()
    {
      if (_view.InvokeMethodRequired)
        return (ScenarioSuiteDefinition)_view.InvokeMethod(new DelegateGetScenarioSuite(GetScenarioSuite));
      else
        return _view.ScenarioSuiteTree.ScenarioSuite;
    }
    /// <summary>
    /// Marshals to the UI thread when needed, then redraws the suite source tree.
    /// </summary>
    private void RefreshSuiteSourceTree()
    {
      if (_view.InvokeMethodRequired)
        _view.InvokeMethod(new DelegateRefreshSuiteSourceTree(RefreshSuiteSourceTree));
      else
      {
        _view.RefreshSuiteSource();
      }
    }
    /// <summary>
    /// Rebuilds the detail tabs only when element is the definition behind the selected node, so
    /// updates for other elements do not redraw the panels.
    /// </summary>
    private void RefreshSelectedElementInfo(object element)
    {
      if (_view.InvokeMethodRequired)
        _view.InvokeMethod(new DelegateRefreshSelectedElementInfo(RefreshSelectedElementInfo), element);
      else
      {
        if (element != null && _view.SelectedSuiteSourceNode != null && element.Equals(_view.SelectedSuiteSourceNode.Tag))
        {
          ProcessTabDetailVisibility();
        }
      }
    }
    /// <summary>
    /// Chooses which detail panels apply to the selected node, drops the rest, and shows the tab
    /// that was last used for that node if it is still allowed.
    /// </summary>
    private void ProcessTabDetailVisibility()
    {
      if (_view.InvokeMethodRequired)
        _view.InvokeMethod(new DelegateProcessTabDetailVisibility(ProcessTabDetailVisibility));
      else
      {
        try
        {
          bool displayDocumentationDetail = false;
          bool displayConfigurationDetail = false;
          bool displayFakeExecutionDetail = false;
          bool displayTaskTypeDetail = false;
          bool displayValidationDetail = false;
          bool displayExecutionDetail = false;

          // Each definition type sets its own flags. With no node selected, or a node of another
          // type, every flag stays false and all panels are hidden.
          TreeNode selectedNode = _view.SelectedSuiteSourceNode;
          if (selectedNode?.Tag is ScenarioSuiteDefinition scenarioSuite)
          {
            displayDocumentationDetail = true;
            displayConfigurationDetail = true;
            displayExecutionDetail = scenarioSuite.ContainsScenarioSuiteExecution;
          }
          else if (selectedNode?.Tag is ScenarioDefinition scenario)
          {
            displayDocumentationDetail = true;
            displayConfigurationDetail = true;
            displayExecutionDetail = scenario.ContainsScenarioExecution;
          }
          else if (selectedNode?.Tag is ActionDefinition action)
          {
            displayDocumentationDetail = true;
            displayConfigurationDetail = true;
            displayExecutionDetail = action.ContainsActionExecution;
          }
          else if (selectedNode?.Tag is BaseTaskDefinition task)
          {
            displayDocumentationDetail = true;
            displayTaskTypeDetail = true;
            displayFakeExecutionDetail = task.Type != TestElementType.ScriptTask;
            displayValidationDetail = true;
            displayExecutionDetail = task.ContainsTaskExecution;
          }

          if (!displayDocumentationDetail)
          {
            UnregisterDocumentationDetailPresenter();
            _view.HideDocumentationDetailControl();
          }
          if (!displayConfigurationDetail)
          {
            UnregisterConfigurationDetailPresenter();
          }
          if (!displayFakeExecutionDetail)
          {
            UnregisterFakeExecutionDetailPresenter();
            _view.HideFakeExecutionDetailControl();
          }
          if (!displayTaskTypeDetail)
          {
            UnregisterTaskTypePresenter();
          }
          // The task type control and the configuration control share the Configuration tab, so
          // the tab control is hidden only when neither one applies.
          if (!displayConfigurationDetail && !displayTaskTypeDetail)
          {
            _view.HideConfigurationDetailControl();
          }
          if (!displayValidationDetail)
          {
            UnregisterValidationDetailPresenter();
            _view.HideValidationDetailControl();
          }

          if (!displayExecutionDetail)
          {
            UnregisterExecutionDetailPresenter();
            _view.HideExecutionDetailControl();
          }

          // Collects the tabs that may be selected for this node; the tab chosen below is checked
          // against this set.
          HashSet<ScenarioEditorTabPage> allowedTabs = new HashSet<ScenarioEditorTabPage>();
          if (displayDocumentationDetail)
          {
            // Presenters are created and subscribed only while their field is null. A presenter
            // that is unregistered above can be created again here later.
            if (_documentationDetailControlPresenter == null)
            {
              _documentationDetailControlPresenter = _view.ShowDocumentationDetailControl();
              _documentationDetailControlPresenter.DocumentationDetail_DataChanged += new EventHandler<DocumentationDetailDataChangedEventArgs>(DocumentationDetailControlPresenter_DocumentationDetail_DataChanged);
            }
            allowedTabs.Add(ScenarioEditorTabPage.Documentation);
          }
          if (displayConfigurationDetail)
          {
            if (_configurationDetailControlPresenter == null)
            {
              _configurationDetailControlPresenter = _view.ShowConfigurationDetailControl();
              _configurationDetailControlPresenter.ConfigurationDetail_DataChanged += new EventHandler<ConfigurationDetailDataChangedEventArgs>(ConfigurationDetailControlPresenter_ConfigurationDetail_DataChanged);
            }
            allowedTabs.Add(ScenarioEditorTabPage.Configuration);
          }
          if (displayFakeExecutionDetail)
          {
            if (_fakeExecutionDetailPresenter == null)
            {
              _fakeExecutionDetailPresenter = _view.ShowFakeExecutionDetailControl();
              _fakeExecutionDetailPresenter.Data_Changed += new EventHandler<ObjectEventArgs<FakeExecutionDetailModel>>(FakeExecutionDetailPresenterDataChanged);
            }
            allowedTabs.Add(ScenarioEditorTabPage.FakeExecution);
          }
          if (displayTaskTypeDetail)
          {
            if (_taskTypeControlPresenter == null)
            {
              _taskTypeControlPresenter = _view.ShowTaskTypeControl();
              _taskTypeControlPresenter.Task_DataChanged += new EventHandler<TaskDataChangedEventArgs>(TaskTypeControlPresenter_Task_DataChanged);
              _taskTypeControlPresenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(TaskTypeControlPresenter_ShowProfileDefinition_Clicked);
            }
            // A task's type presenter is shown under the Configuration tab as well.
            allowedTabs.Add(ScenarioEditorTabPage.Configuration);
          }
          if (displayValidationDetail)
          {
            if (_validationDetailPresenter == null)
            {
              _validationDetailPresenter = _view.ShowValidationDetailControl();
              _validationDetailPresenter.DataChanged += new EventHandler<ValidationDetailDataChangedEventArgs>(ValidationDetailPresenter_DataChanged);
              _validationDetailPresenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(ValidationDetailPresenter_ShowProfileDefinition_Clicked);
            }
            allowedTabs.Add(ScenarioEditorTabPage.Validation);
          }
          if (displayExecutionDetail)
          {
            if (_executionDetailPresenter == null)
            {
              _executionDetailPresenter = _view.ShowExecutionDetailControl();
              _executionDetailPresenter.ExecutionEntryActions_Needed += new EventHandler<GridViewActionsNeededEventArgs>(ExecutionDetailPresenter_ExecutionEntryActions_Needed);
              _executionDetailPresenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(ExecutionDetailPresenter_ShowProfileDefinition_Clicked);
            }
            allowedTabs.Add(ScenarioEditorTabPage.Execution);
          }

          // _tabSelection remembers the last tab per tree node. Without an entry, the tab shown
          // now is kept if it is allowed for this node.
          ScenarioEditorTabPage tab = (selectedNode != null && _tabSelection.ContainsKey(selectedNode)) ? _tabSelection[selectedNode].ScenarioEditorTab : _view.SelectedTabDetail;
          _view.SelectedTabDetail = GetAllowedTabOrDefault(tab, allowedTabs);
          DisplayScenarioEditorTabData(_view.SelectedTabDetail, selectedNode);
        }
        catch (Exception exception) { ManageException(ErrorType.Error, exception); }
      }
    }
    /// <summary>
    /// Writes the node's definition as indented XML under a root element named after its kind
    /// (ScenarioSuite, Scenario, Action or Task) and puts the text on the clipboard.
    /// clearClipboardAfterPaste is stored so the next paste knows whether to clear the clipboard.
    /// </summary>
    private void SendNodeToClipboard(TreeNode node, bool clearClipboardAfterPaste)
    {
      MemoryStream sw = new MemoryStream();
      XmlTextWriter xw = new XmlTextWriter(sw, null) { Formatting = Formatting.Indented };
      if (TreeViewModel.IsScenarioSuiteNode(node))
      {
        xw.WriteStartElement("ScenarioSuite");
        (node.Tag as ScenarioSuiteDefinition).WriteXml(xw);
        xw.WriteEndElement();
      }
      else if (TreeViewModel.IsScenarioNode(node))
      {
        xw.WriteStartElement("Scenario");
        (node.Tag as ScenarioDefinition).WriteXml(xw);
        xw.WriteEndElement();
      }
      else if (TreeViewModel.IsActionNode(node))
      {
        xw.WriteStartElement("Action");
        (node.Tag as ActionDefinition).WriteXml(xw);
        xw.WriteEndElement();
      }
      else if (TreeViewModel.IsTaskNode(node))
      {
        xw.WriteStartElement("Task");
        (node.Tag as BaseTaskDefinition).WriteXml(xw);
        xw.WriteEndElement();
      }
      // The writer buffers output, so it must be flushed before the stream's bytes are read.
      xw.Flush();
      sw = xw.BaseStream as MemoryStream;
      // The writer never writes a document start, so the XML declaration is added to the front of
      // the text. Passing false to SetDataObject means the text is not kept on the clipboard after
      // the application exits.
      Clipboard.SetDataObject(Encoding.UTF8.GetString(sw.ToArray()).Insert(0, "<?xml version=\"1.0\"?>\n"), false);
      _clearClipboardAfterPaste = clearClipboardAfterPaste;
    }
    /// <summary>
    /// Parses clipboard text back into a ScenarioDefinition, ActionDefinition or BaseTaskDefinition
    /// based on the root element name. It returns null for empty text, any other root (including
    /// ScenarioSuite), or text that fails to parse, because parse errors are caught and dropped.
    /// </summary>
    private object GetObjectFromClipboard()
    {
      object objectInClipboard = null;
      string textInClipboard = XmlUtil.SanitizeXmlString(Clipboard.GetText());

      if (!string.IsNullOrEmpty(textInClipboard))
      {
        // A null XmlResolver stops the reader from fetching external resources named in the text.
        XmlReader reader = new XmlTextReader(new MemoryStream(Encoding.UTF8.GetBytes(textInClipboard))) { XmlResolver = null };

        try
        {
          // Skips the XML declaration and whitespace so LocalName is the root element's name.
          reader.MoveToContent();
          if (reader.LocalName == "Scenario")
          {
            objectInClipboard = ScenarioSuiteReaderUtil.ReadScenario(reader);
          }
          else if (reader.LocalName == "Action")
          {
            objectInClipboard = ScenarioSuiteReaderUtil.ReadAction(reader);
          }
          else if (reader.LocalName == "Task")
          {
            objectInClipboard = ScenarioSuiteReaderUtil.ReadTask<BaseTaskDefinition>(reader);
          }
        }
        catch { }
      }

      return objectInClipboard;
    }
    /// <summary>
    /// Inserts a pasted element next to or under the target node, both in the definition model and
    /// in the tree. It pastes a scenario on a suite or scenario node, an action on a scenario or
    /// action node, and a task on an action or task node; any other pairing changes nothing, but
    /// the target node is still selected.
    /// </summary>
    private void InsertNodeFromClipboard(TreeNode pastedNode, object objectInClipboard)
    {
      try
      {
        if (objectInClipboard as ScenarioDefinition != null)
        {
          if (TreeViewModel.IsScenarioSuiteNode(pastedNode) || TreeViewModel.IsScenarioNode(pastedNode))
          {
            ScenarioDefinition scenarioDefinition = objectInClipboard as ScenarioDefinition;
            ScenarioSuiteDefinition parentScenarioSuite = pastedNode.Tag as ScenarioSuiteDefinition;
            TreeNode parentScenarioNode = pastedNode;
            // Pasting on the suite node itself appends after the last scenario.
            int insertPosition = parentScenarioSuite?.Scenarios.Count ?? 0;

            if (TreeViewModel.IsScenarioNode(pastedNode))
            {
              parentScenarioSuite = pastedNode.Parent.Tag as ScenarioSuiteDefinition;
              parentScenarioNode = pastedNode.Parent;
              // Pasting on a scenario inserts right after it. The tree index is reused as the list
              // index, so this relies on tree order matching Scenarios order; for example, pasting
              // on the third scenario (index 2) inserts at 3.
              insertPosition = pastedNode.Parent.Nodes.IndexOf(pastedNode) + 1;
            }

            if (parentScenarioSuite != null && parentScenarioNode != null)
            {
              // The name is made unique among sibling scenarios and the id is taken from the
              // suite, so a copy never shares either with an existing scenario. Old execution
              // results are dropped.
              scenarioDefinition.Name = GetNewPasteName(scenarioDefinition.Name, parentScenarioSuite.Scenarios.Select(p => p.Name).ToList());
              scenarioDefinition.Id = ScenarioDefinition.GetNextScenarioId(parentScenarioSuite);
              scenarioDefinition.ClearExecutionInformation();
              parentScenarioSuite.Scenarios.Insert(insertPosition, scenarioDefinition);

              // The model already holds the scenario, so only tree nodes are built here, mirroring
              // its actions and their tasks.
              pastedNode = TreeViewModel.CreateScenarioNode(scenarioDefinition);
              parentScenarioNode.Nodes.Insert(insertPosition, pastedNode);

              foreach (ActionDefinition actionDefinition in scenarioDefinition.Actions)
              {
                TreeNode actionNode = TreeViewModel.CreateActionNode(actionDefinition);
                pastedNode.Nodes.Add(actionNode);

                foreach (BaseTaskDefinition taskDefinition in actionDefinition.Tasks)
                {
                  TreeNode taskNode = TreeViewModel.CreateTaskNode(taskDefinition);
                  actionNode.Nodes.Add(taskNode);
                }
              }

              // Sequence numbers are renumbered after the insert because every later sibling moved
              // down one position.
              parentScenarioSuite.ResetChildrenSequence(false);
              scenarioDefinition.ResetChildrenSequence(true);

              SetScenarioSuiteChangeStatus(true);

              // Clears the clipboard after the paste when the data was placed with
              // clearClipboardAfterPaste set, so that content can be pasted only once.
              if (_clearClipboardAfterPaste) { Clipboard.Clear(); }
            }
          }
        }
        else if (objectInClipboard as ActionDefinition != null)
        {
          if (TreeViewModel.IsScenarioNode(pastedNode) || TreeViewModel.IsActionNode(pastedNode))
          {
            ActionDefinition actionDefinition = objectInClipboard as ActionDefinition;
            ScenarioDefinition parentScenario = pastedNode.Tag as ScenarioDefinition;
            TreeNode parentScenarioNode = pastedNode;
            // Pasting on a scenario node appends the action after its last action; pasting on an
            // action inserts after that action.
            int insertPosition = parentScenario?.Actions.Count ?? 0;

            if (TreeViewModel.IsActionNode(pastedNode))
            {
              parentScenario = pastedNode.Parent.Tag as ScenarioDefinition;
              parentScenarioNode = pastedNode.Parent;
              insertPosition = pastedNode.Parent.Nodes.IndexOf(pastedNode) + 1;
            }

            if (parentScenario != null && parentScenarioNode != null)
            {
              // Same renaming, new id and result clearing as for a scenario, but checked against
              // the actions of the target scenario.
              actionDefinition.Name = GetNewPasteName(actionDefinition.Name, parentScenario.Actions.Select(p => p.Name).ToList());
              actionDefinition.Id = ActionDefinition.GetNextActionId(parentScenario);
              actionDefinition.ClearExecutionInformation();
              parentScenario.Actions.Insert(insertPosition, actionDefinition);

              pastedNode = TreeViewModel.CreateActionNode(actionDefinition);
              parentScenarioNode.Nodes.Insert(insertPosition, pastedNode);

              foreach (BaseTaskDefinition taskDefinition in actionDefinition.Tasks)
              {
                TreeNode taskNode = TreeViewModel.CreateTaskNode(taskDefinition);
                pastedNode.Nodes.Add(taskNode);
              }

              parentScenario.ResetChildrenSequence(false);
              actionDefinition.ResetChildrenSequence();

              SetScenarioSuiteChangeStatus(true);

              if (_clearClipboardAfterPaste) { Clipboard.Clear(); }
            }
          }
        }
        else if (objectInClipboard as BaseTaskDefinition != null)
        {
          if (TreeViewModel.IsActionNode(pastedNode) || TreeViewModel.IsTaskNode(pastedNode))
          {
            BaseTaskDefinition taskDefinition = objectInClipboard as BaseTaskDefinition;
            ActionDefinition parentAction = pastedNode.Tag as ActionDefinition;
            TreeNode parentActionNode = pastedNode;
            // Pasting on an action appends the task at the end; pasting on a task inserts right
            // after it within the same action.
            int insertPosition = parentAction?.Tasks.Count ?? 0;

            if (TreeViewModel.IsTaskNode(pastedNode))
            {
              parentAction = pastedNode.Parent.Tag as ActionDefinition;
              parentActionNode = pastedNode.Parent;
              insertPosition = pastedNode.Parent.Nodes.IndexOf(pastedNode) + 1;
            }

            if (parentAction != null && parentActionNode != null)
            {
              taskDefinition.Name = GetNewPasteName(taskDefinition.Name, parentAction.Tasks.Select(p => p.Name).ToList());
              taskDefinition.Id = BaseTaskDefinition.GetNextTaskId(parentAction);
              parentAction.Tasks.Insert(insertPosition, taskDefinition);
              taskDefinition.ClearExecutionInformation();
              pastedNode = TreeViewModel.CreateTaskNode(taskDefinition);
              parentActionNode.Nodes.Insert(insertPosition, pastedNode);

              parentAction.ResetChildrenSequence();

              SetScenarioSuiteChangeStatus(true);

              if (_clearClipboardAfterPaste) { Clipboard.Clear(); }
            }
          }
        }

        // Selects the new node when an insert took place, otherwise the original target, and
        // rebuilds the detail tabs for it.
        _view.SelectedSuiteSourceNode = pastedNode;
        ProcessTabDetailVisibility();
      }
      catch (Exception exception) { ManageException(ErrorType.Error, exception); }
    }
    /// <summary>
    /// Returns elementName when it is free, otherwise appends the smallest number that makes it
    /// unique. For names ["Task", "Task1"], "Task" gives "Task2".
    /// </summary>
    private string GetNewName(string elementName, List<string> existingNames)
    {
      if (!existingNames.Contains(elementName))
      {
        return elementName;
      }
      else
      {
        int newNameId = 0;
        // newNameId 0 stands for no suffix, so the bare name is tried first, then 1, 2 and so on.
        while (existingNames.Contains(elementName + ((newNameId > 0) ? newNameId.ToString() : string.Empty)))
        {
          newNameId++;
        }
        return elementName + ((newNameId > 0) ? newNameId.ToString() : string.Empty);
      }
    }
    /// <summary>
    /// Same search as GetNewName, but when the name is taken it starts from a localized paste
    /// pattern built around the name. If that text is also taken it gets the suffix 1, then 2, and
    /// so on.
    /// </summary>
    private string GetNewPasteName(string elementName, List<string> existingNames)
    {
      if (!existingNames.Contains(elementName))
      {
        return elementName;
      }
      else
      {
        string namePrefix = string.Format(ResourceUtil.GetResource(_resourceManager, "namScenarioEditorControlPasteName"), elementName);
        int newNameId = 0;
        while (existingNames.Contains(namePrefix + ((newNameId > 0) ? newNameId.ToString() : string.Empty)))
        {
          newNameId++;
        }
        return namePrefix + ((newNameId > 0) ? newNameId.ToString() : string.Empty);
      }
    }

    /// <summary>
    /// True while a running thread is set and its state is neither Aborted nor Stopped.
    /// </summary>
    private bool IsRunning
    {
      get
      {
        if (_runningThread != null && _runningThread.ThreadState != ThreadState.Aborted && _runningThread.ThreadState != ThreadState.Stopped)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }
    /// <summary>
    /// True when GetConformanceLaunchPath finds an installed path.
    /// </summary>
    private bool IsConformanceInstalled
    {
      get
      {
        if (GetConformanceLaunchPath() == null)
        {
          return false;
        }
        else
        {
          return true;
        }
      }
    }

    /// <summary>
    /// Reads InstalledPath from the Almevan Conformance key under HKEY_LOCAL_MACHINE. When the key
    /// is missing, it tries the Wow6432Node path, where values of 32-bit programs on 64-bit Windows
    /// are kept.
    /// </summary>
    private string GetConformanceLaunchPath()
    {
      string registryPath = "Software\\Almevan\\Almevan Conformance";
      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath);
      if (key == null)
      {
        registryPath = "Software\\Wow6432Node\\Almevan\\Almevan Conformance";
        key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath);
      }

      if (key != null)
      {
        // Returns null when the value is missing, and the cast gives null when the value is not a
        // string.
        object regValue = key.GetValue("InstalledPath");
        if (regValue != null)
        {
          return regValue as string;
        }
      }

      return null;
    }
  }
}
