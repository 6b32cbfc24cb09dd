/*
 * Creates scenarios, actions and tasks for a scenario suite, updating both the definition objects
 * and the tree view that shows them. It also handles locking the suite's library document and
 * exporting HL7 packets to files. Each Add method follows the same steps: attempt the document
 * lock, add the definition to its parent's collection, add a matching tree node, mark the suite as
 * changed, select the new node, refresh the detail tabs and reset the children's sequences.
 * Building a scenario from messages is a chain of calls: ShowFirstMessageMaker, then
 * ShowNextMessageMaker until no destination is left, then CreateNewScenarioUsingMessages. That
 * chain shares state through _sendingMessages, _receivingMessages and the two destination fields.
 */
namespace Almevan.Test.Shared.Presentation {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using Almevan.Test.BusinessObject;
    using Almevan.Shared;
    using Almevan.Shared.HL7;
    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.UI;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.Util;
    using Almevan.ServerAdapter;
    using Almevan.Server.Interface;
    using Almevan.Shared.Entity;
    using Message = Almevan.Shared.HL7.Message.Message;

    public partial class ScenarioEditorControlPresenter : PresenterBase {

        #region Methods

        #region Private Methods
        /// <summary>
        /// Copies the Name of the definition stored in the node's Tag into the node's text. A node
        /// with a null Tag, or with a Tag of none of the four listed types, keeps its current text.
        /// </summary>
        private void ChangeNodeName(TreeNode node) {
            if (node != null && node.Tag != null) {
                if (node.Tag is ScenarioSuiteDefinition) {
                    node.Text = ((ScenarioSuiteDefinition)node.Tag).Name;
                }
                else if (node.Tag is ScenarioDefinition) {
                    node.Text = ((ScenarioDefinition)node.Tag).Name;
                }
                else if (node.Tag is ActionDefinition) {
                    node.Text = ((ActionDefinition)node.Tag).Name;
                }
                else if (node.Tag is BaseTaskDefinition) {
                    node.Text = ((BaseTaskDefinition)node.Tag).Name;
                }
            }
        }

        /// <summary>
        /// Writes the task's packet text to the local path, then imports the file into the library
        /// if the entry asks for it. Nothing happens when the path is empty, the task is null, or
        /// the task is set to UseFile.
        /// </summary>
        private void ExportHL7MessageToFile(OpenSaveEntry saveEntry, OutboundMessageTaskDefinition outboundPacket) {

            if (!String.IsNullOrEmpty(saveEntry.LocalFullName) && outboundPacket != null && !outboundPacket.UseFile) {
                try {
                    // StreamWriter created on a path replaces any existing file at that path, and
                    // WriteLine adds a line break after the packet.
                    using (StreamWriter outFile = new StreamWriter(saveEntry.LocalFullName)) {
                        outFile.WriteLine(outboundPacket.Packet);
                    }
                }
                catch (Exception ex) {
                    // The first catch does not return, so the library step below still runs after
                    // a failed write.
                    ManageException(ErrorType.Critical, "ttlScenarioEditorControlExportHL7MessageToFileError", "lblScenarioEditorControlExportHL7MessageToFileError", ex);
                }

                try {
                    // ImportOrReplaceDocument reads the entry's local file, so it has to come
                    // after the write above. GenericException failures from it are shown as an
                    // unknown-type error rather than a critical one.
                    if (saveEntry.UseLibrary) {
                        DocumentLibraryUtil.Instance.ImportOrReplaceDocument(saveEntry);
                    }
                }
                catch (GenericException exception) {
                    _view.ShowError(new ErrorMessage(ErrorType.Unknown, exception.Title, exception.Message, null));
                }
            }
        }

        /// <summary>
        /// Returns true when there is no library document to lock, or when the current user already
        /// holds the lock. Returns false when the document is read-only or locked by someone else.
        /// Otherwise it asks the library for the lock behind a wait icon, and it may reload the
        /// suite if the server copy changed.
        /// </summary>
        private Boolean TryLockScenarioSuiteDocument() {

            if (_currentScenarioSuiteFile == null || _currentScenarioSuiteFile.LibraryFile == null || _currentScenarioSuiteFile.LibraryFile.LibraryDocument == null) {
                return true;
            }

            var libraryDocument = _currentScenarioSuiteFile.LibraryFile.LibraryDocument;
            if (LibraryDocumentUtil.IsReadOnlyOrLockedByOther(libraryDocument)) {
                return false;
            }

            if (LibraryDocumentUtil.IsLockedByMe(libraryDocument)) {
                return true;
            }

            var result = false;

            try {

                var waitText = ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblTryLockDocumentWaitIconLockDocument");
                _view.ShowWaitIcon(waitText);

                var hasChangedSinceLastSave = false;
                // Both arguments are passed by ref: libraryDocument may come back as the server's
                // current document, and hasChangedSinceLastSave reports whether that copy differs
                // from the one last saved.
                result = DocumentLibraryUtil.TryLockDocument(ref libraryDocument, ref hasChangedSinceLastSave);

                if (result) {
                    // The status event only fires on success, so the view's document status
                    // changes only when the lock was really taken.
                    OnUpdateLibraryDocumentStatus_Required(this, new UpdateLibraryDocumentStatusEventArgs(libraryDocument, hasChangedSinceLastSave));
                }

                // The wait icon is hidden before the warning dialog below appears, so the two
                // never show at once.
                _view.HideWaitIcon();

                // When the server copy changed, the user is warned and told who the last
                // contributor was; a default resource text is used if that name is empty. The
                // server copy is then exported to the temp path and reopened through OpenSuite,
                // which replaces the suite being edited.
                if (hasChangedSinceLastSave) {

                    var lastContributor = !String.IsNullOrEmpty(libraryDocument.LastContributor) ? libraryDocument.LastContributor : ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlLastContributorDefaultValue");
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlReloadDocumentWarning");
                    var message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlReloadDocumentWarning"), lastContributor);
                    _view.ShowWarning(new WarningMessage(title, message));

                    _view.ShowLoadingIcon();

                    var saveEntry = DocumentLibraryUtil.Instance.ExportDocumentToLocalFolder(libraryDocument, LibraryUtil.TempPath);
                    OpenSuite(saveEntry);

                    _view.HideLoadingIcon();
                }
            }
            catch (GenericException exception) {

                // This hide is needed because the exception can skip the HideWaitIcon call in the
                // try block.
                _view.HideWaitIcon();

                result = false;
                var innerException = exception.InnerException as ServerAdapterException;
                // A lock conflict is recognised only by an inner ServerAdapterException with
                // DocumentIsLocked; the warning names the lock owner, or the default text if that
                // is empty. Every other GenericException is shown as a generic error.
                if (innerException != null && innerException.ErrorType == ServerExceptionType.DocumentIsLocked) {
                    var lockedBy = !String.IsNullOrEmpty(libraryDocument.LockOwner) ? libraryDocument.LockOwner : ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlLastContributorDefaultValue");
                    var title = ResourceUtil.GetResource(_resourceManager, "ttlScenarioEditorControlDocumentLockedWarning");
                    var message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblScenarioEditorControlDocumentLockedWarning"), lockedBy);
                    _view.ShowWarning(new WarningMessage(title, message));
                }
                else {
                    _view.ShowError(new ErrorMessage(ErrorType.Unknown, exception.Title, exception.Message, null));
                }
                // The lock attempt failed, so the Save button is recomputed from the document's
                // current lock state.
                _view.SaveEnabled = GetSaveAvailability();
            }

            return result;
        }

        /// <summary>
        /// Save is allowed only when the context is not read-only and one of these holds: no suite
        /// file is open, the suite has no library entry, the library file does not exist, or the
        /// document is neither read-only nor locked by another user. For example, a library
        /// document locked by another user in a writable context gives false.
        /// </summary>
        private Boolean GetSaveAvailability() {
            return !Context.Instance.IsReadOnly && (_currentScenarioSuiteFile == null || !_currentScenarioSuiteFile.LibraryExists || !_currentScenarioSuiteFile.LibraryFile.Exists || !LibraryDocumentUtil.IsReadOnlyOrLockedByOther(_currentScenarioSuiteFile.LibraryFile.LibraryDocument));
        }

        private ScenarioDefinition CreateNewScenario(ScenarioSuiteDefinition scenarioSuite) {
            // Gets a default name from the resource text plus the names of the existing scenarios,
            // which are passed so GetNewName can take them into account.
            String name = GetNewName(ResourceUtil.GetResource(_resourceManager, "lblNewScenarioName"), scenarioSuite.Scenarios.Select(p => p.Name).ToList());
            return CreateNewScenario(scenarioSuite, name);
        }

        private ScenarioDefinition CreateNewScenario(ScenarioSuiteDefinition scenarioSuite, String name) {
            ScenarioDefinition newScenario = new ScenarioDefinition();

            newScenario.Name = name;
            // The Id is computed before the scenario is added, so GetNextScenarioId sees the suite
            // without it.
            newScenario.Id = ScenarioDefinition.GetNextScenarioId(scenarioSuite);

            scenarioSuite.Scenarios.Add(newScenario);

            return newScenario;
        }

        private void AddNewScenario(TreeNode scenarioSuiteNode, ScenarioDefinition newScenario) {
            // Does nothing in a read-only context, when no tree is loaded, or when the node is not
            // a suite node.
            if (!Context.Instance.IsReadOnly && _view.ScenarioSuiteTree != null && TreeViewModel.IsScenarioSuiteNode(scenarioSuiteNode)) {

                // The lock result is not checked here, so the scenario is added whether or not the
                // lock is obtained.
                TryLockScenarioSuiteDocument();

                ScenarioSuiteDefinition scenarioSuite = scenarioSuiteNode.Tag as ScenarioSuiteDefinition;

                // A null argument means a new scenario with a default name and a new Id. A
                // supplied scenario is appended as it is, keeping its own Id, actions and tasks.
                if (newScenario == null) {
                    newScenario = CreateNewScenario(scenarioSuite);
                }
                else {
                    scenarioSuite.Scenarios.Add(newScenario);
                }

                TreeNode scenarioNode = TreeViewModel.CreateScenarioNode(newScenario);
                scenarioSuiteNode.Nodes.Add(scenarioNode);

                // Existing actions and tasks are mirrored into child nodes. A scenario with no
                // actions gets one newly created default action, so its node is not left empty.
                if (newScenario.ContainsAction) {

                    foreach (ActionDefinition newAction in newScenario.Actions) {
                        TreeNode actionNode = TreeViewModel.CreateActionNode(newAction);
                        scenarioNode.Nodes.Add(actionNode);

                        if (newAction.ContainsTask) {
                            foreach (BaseTaskDefinition newTask in newAction.Tasks) {
                                actionNode.Nodes.Add(TreeViewModel.CreateTaskNode(newTask));
                            }
                        }
                    }
                }
                else {
                    ActionDefinition newAction = CreateNewAction(newScenario);
                    scenarioNode.Nodes.Add(TreeViewModel.CreateActionNode(newAction));
                }

                SetScenarioSuiteChangeStatus(true);

                _view.SelectedSuiteSourceNode = scenarioNode;

                ProcessTabDetailVisibility();

                // Sequences are reset on the whole suite after the new scenario is added.
                _view.ScenarioSuiteTree.ScenarioSuite.ResetChildrenSequence(false);
                scenarioNode.ExpandAll();
            }
        }

        /// <summary>
        /// Builds one scenario from the collected sending and receiving messages and adds it under
        /// the suite's main node. Any exception in the process is reported as critical.
        /// </summary>
        private void CreateNewScenarioUsingMessages() {

            try {
                TryLockScenarioSuiteDocument();
                String name = ResourceUtil.GetResource(_resourceManager, "lblNewScenarioNameUsingMessages");
                // The name comes straight from a resource and is not passed through GetNewName, so
                // it may match an existing scenario's name.
                TreeNode scenarioNode = TreeViewModel.CreateScenarioNode(CreateNewScenario(_view.ScenarioSuiteTree.ScenarioSuite, name));
                _view.ScenarioSuiteTree.ScenarioSuiteMainNode.Nodes.Add(scenarioNode);

                CreateActionsAndTasksUsingMessages(scenarioNode);
                // The message lists are consumed once the actions exist, so a later run starts
                // from empty lists.
                ClearDestinationMessages();

                SetScenarioSuiteChangeStatus(true);

                _view.SelectedSuiteSourceNode = scenarioNode;

                ProcessTabDetailVisibility();

                _view.ScenarioSuiteTree.ScenarioSuite.ResetChildrenSequence(true);
            }
            catch (Exception exc) {

                ManageException(Almevan.Shared.ErrorType.Critical, exc);
            }
        }

        /// <summary>
        /// Pairs messages by index into actions. With 3 sending messages and 1 receiving message,
        /// three actions are made: the first has an outbound and an inbound task, the other two
        /// only outbound tasks. If both lists are null, nothing is added.
        /// </summary>
        private void CreateActionsAndTasksUsingMessages(TreeNode scenarioNode) {
            if (_sendingMessages != null || _receivingMessages != null) {
                ScenarioDefinition scenario = scenarioNode.Tag as ScenarioDefinition;

                Int32 sendingMessagesCount = _sendingMessages != null ? _sendingMessages.Count : 0;
                Int32 receivingMessagesCount = _receivingMessages != null ? _receivingMessages.Count : 0;

                Int32 maxMessagesCount = Math.Max(sendingMessagesCount, receivingMessagesCount);

                for (Int32 i = 0; i < maxMessagesCount; i++) {
                    Message outboundMessage = null;
                    Message inboundMessage = null;

                    if (i < sendingMessagesCount) {
                        outboundMessage = _sendingMessages[i];
                    }
                    if (i < receivingMessagesCount) {
                        inboundMessage = _receivingMessages[i];
                    }

                    // The action name is built in parts. For a pair, it reads: beginning text,
                    // sending text, outbound name, "and" text, receiving text, inbound name. An
                    // action with one message gets only the matching part.
                    StringBuilder name = new StringBuilder(ResourceUtil.GetResource(_resourceManager, "lblNewActionNameUsingMessagesBeginning"));
                    if (outboundMessage != null) {
                        name.Append(ResourceUtil.GetResource(_resourceManager, "lblNewActionNameUsingMessagesSending"));
                        name.Append(outboundMessage.Name);
                        //this action has an inbound message
                        if (inboundMessage != null) {
                            name.Append(ResourceUtil.GetResource(_resourceManager, "lblNewActionNameUsingMessagesAnd"));
                        }
                    }
                    if (inboundMessage != null) {
                        name.Append(ResourceUtil.GetResource(_resourceManager, "lblNewActionNameUsingMessagesReceiving"));
                        name.Append(inboundMessage.Name);
                    }

                    // The action is added to the scenario model by CreateNewAction, and its node
                    // must exist before the task helpers can read its Tag.
                    TreeNode actionNode = TreeViewModel.CreateActionNode(CreateNewAction(scenario, name.ToString()));
                    scenarioNode.Nodes.Add(actionNode);

                    if (outboundMessage != null) {
                        CreateOutboundTasksUsingMessages(actionNode, outboundMessage);
                    }
                    if (inboundMessage != null) {
                        CreateInboundTasksUsingMessages(actionNode, inboundMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Adds an outbound HL7 task whose Packet holds the message written out as HL7 text, and
        /// names it from a resource prefix plus the message name.
        /// </summary>
        private void CreateOutboundTasksUsingMessages(TreeNode actionNode, Message message) {
            var action = actionNode.Tag as ActionDefinition;

            var name = ResourceUtil.GetResource(_resourceManager, "lblNewOutboundTaskNameUsingMessages") + message.Name;

            var outboundMessageTask = (OutboundMessageTaskDefinition)CreateNewTask(action, TestElementType.OutboundMessageTask, name);
            HL7MessageWriter.WriteHL7Message(message);
            // The Packet is filled in after CreateNewTask, which has already added the task to the
            // action.
            outboundMessageTask.Packet = HL7MessageWriter.WriteHL7Message(message);

            TreeNode childNode = TreeViewModel.CreateTaskNode(outboundMessageTask);
            actionNode.Nodes.Add(childNode);
        }

        /// <summary>
        /// Adds an inbound HL7 task whose only validation compares received data against the
        /// message written out as HL7 text.
        /// </summary>
        private void CreateInboundTasksUsingMessages(TreeNode actionNode, Message message) {
            var action = actionNode.Tag as ActionDefinition;

            var name = ResourceUtil.GetResource(_resourceManager, "lblNewInboundTaskNameUsingMessages") + message.Name;
            var inboundMessageTask = CreateNewTask(action, TestElementType.InboundMessageTask, name);
            HL7MessageWriter.WriteHL7Message(message);
            // This assignment replaces the task's validation list, so any validations set up
            // earlier are dropped.
            inboundMessageTask.Validations = new List<Validation> {
                new MessageComparisonValidation(HL7MessageWriter.WriteHL7Message(message))
            };

            TreeNode childNode = TreeViewModel.CreateTaskNode(inboundMessageTask);
            actionNode.Nodes.Add(childNode);
        }

        /// <summary>
        /// Gets a default name from the resource text plus the existing action names in this
        /// scenario.
        /// </summary>
        private ActionDefinition CreateNewAction(ScenarioDefinition scenario) {
            String name = GetNewName(ResourceUtil.GetResource(_resourceManager, "lblNewActionName"), scenario.Actions.Select(p => p.Name).ToList());
            return CreateNewAction(scenario, name);
        }

        private ActionDefinition CreateNewAction(ScenarioDefinition scenario, String name) {
            ActionDefinition newAction = new ActionDefinition();

            newAction.Name = name;
            // The Id is taken before the action is added, the same order used for scenarios.
            newAction.Id = ActionDefinition.GetNextActionId(scenario);

            scenario.Actions.Add(newAction);

            return newAction;
        }

        /// <summary>
        /// Works like AddNewScenario one level down. A supplied action keeps its own Id and tasks,
        /// and each task gets a child node; a null action becomes a new default action with no
        /// tasks.
        /// </summary>
        private void AddNewAction(TreeNode scenarioNode, ActionDefinition newAction) {
            if (!Context.Instance.IsReadOnly && _view.ScenarioSuiteTree != null && TreeViewModel.IsScenarioNode(scenarioNode)) {

                TryLockScenarioSuiteDocument();

                ScenarioDefinition scenario = scenarioNode.Tag as ScenarioDefinition;

                if (newAction == null) {
                    newAction = CreateNewAction(scenario);
                }
                else {
                    scenario.Actions.Add(newAction);
                }

                TreeNode actionNode = TreeViewModel.CreateActionNode(newAction);
                scenarioNode.Nodes.Add(actionNode);

                if (newAction.ContainsTask) {
                    foreach (BaseTaskDefinition newTask in newAction.Tasks) {
                        actionNode.Nodes.Add(TreeViewModel.CreateTaskNode(newTask));
                    }
                }

                SetScenarioSuiteChangeStatus(true);

                _view.SelectedSuiteSourceNode = actionNode;

                ProcessTabDetailVisibility();

                scenario.ResetChildrenSequence(false);
            }
        }

        /// <summary>
        /// Builds a message task, gives it an Id from GetNextTaskId and adds it to the action. The
        /// switch handles only the outbound and inbound message types, which are the only types
        /// passed to it in this file.
        /// </summary>
        private BaseTaskDefinition CreateNewTask(ActionDefinition action, TestElementType taskType, String name) {
            BaseTaskDefinition newTask = null;

            switch (taskType) {
                case TestElementType.OutboundMessageTask:
                    // Message tasks made from collected messages use the default connection and
                    // HL7 validation.
                    newTask = new OutboundMessageTaskDefinition { UseDefaultConnection = true, ValidationType = ValidationType.HL7 };
                    break;
                case TestElementType.InboundMessageTask:
                    newTask = new InboundMessageTaskDefinition() { UseDefaultConnection = true, ValidationType = ValidationType.HL7 };
                    break;
            }

            newTask.Name = name;
            newTask.Id = BaseTaskDefinition.GetNextTaskId(action);

            action.Tasks.Add(newTask);

            return newTask;
        }

        /// <summary>
        /// Adds a task under an action node. newTaskType is used only when newTask is null, to pick
        /// which default task to build. A supplied task keeps its name, but its Id and Sequence are
        /// always reassigned below.
        /// </summary>
        private void AddNewTask(TreeNode actionNode, BaseTaskDefinition newTask, TestElementType newTaskType) {
            if (!Context.Instance.IsReadOnly && _view.ScenarioSuiteTree != null && TreeViewModel.IsActionNode(actionNode)) {

                TryLockScenarioSuiteDocument();

                ActionDefinition action = actionNode.Tag as ActionDefinition;

                if (newTask == null) {
                    switch (newTaskType) {
                        case TestElementType.OutboundHL7Task:
                            newTask = new OutboundMessageTaskDefinition { UseDefaultConnection = true, ValidationType = ValidationType.HL7 };
                            // Every branch names the task from the type's display name plus the
                            // names of the tasks already in the action.
                            newTask.Name = GetNewName(TestElementTypeUtil.GetDisplayName(newTaskType), action.Tasks.Select(p => p.Name).ToList());
                            break;

                        case TestElementType.OutboundHL7FileTask:
                            newTask = new OutboundMessageTaskDefinition { UseDefaultConnection = true, UseFile = true, ValidationType = ValidationType.HL7 };
                            newTask.Name = GetNewName(TestElementTypeUtil.GetDisplayName(newTaskType), action.Tasks.Select(p => p.Name).ToList());
                            break;

                        case TestElementType.SQLQueryTask:
                            newTask = new SQLQueryTaskDefinition { UseDefaultConnection = true, ValidationType = ValidationType.DataSet };
                            newTask.Name = GetNewName(TestElementTypeUtil.GetDisplayName(newTaskType), action.Tasks.Select(p => p.Name).ToList());
                            break;

                        case TestElementType.ManualTask:
                            String instruction = ResourceUtil.GetResource(_resourceManager, "lblNewManualTaskInstruction");
                            newTask = new ManualTaskDefinition { Instruction = instruction, ValidationType = ValidationType.CheckList };
                            newTask.Name = GetNewName(TestElementTypeUtil.GetDisplayName(newTaskType), action.Tasks.Select(p => p.Name).ToList());
                            break;

                        case TestElementType.InboundHL7Task:
                            // If the available connection id equals the configured default, the
                            // task uses the default connection and NetworkConnectionId stays null.
                            // If it differs, UseDefaultConnection is false and NetworkConnectionId
                            // holds the returned id.
                            String defaultInboundNetworkConnectionId = Context.Instance.Config.DefaultInboundNetworkConnectionId;
                            String availableInboundNetworkConnectionId = GetAvailableInboundNetworkConnectionId(action, defaultInboundNetworkConnectionId);
                            newTask = new InboundMessageTaskDefinition() { UseDefaultConnection = availableInboundNetworkConnectionId == defaultInboundNetworkConnectionId, NetworkConnectionId = availableInboundNetworkConnectionId != defaultInboundNetworkConnectionId ? availableInboundNetworkConnectionId : null, ValidationType = ValidationType.HL7, ReceiverType = ReceiverType.MLLPr2 };
                            newTask.Name = GetNewName(TestElementTypeUtil.GetDisplayName(newTaskType), action.Tasks.Select(p => p.Name).ToList());
                            break;

                        case TestElementType.CommandLineTask:
                            newTask = new CommandLineTaskDefinition();
                            newTask.Name = GetNewName(TestElementTypeUtil.GetDisplayName(newTaskType), action.Tasks.Select(p => p.Name).ToList());
                            break;

                        case TestElementType.HL7FileReaderTask:
                            newTask = new FileReaderTaskDefinition { ValidationType = ValidationType.HL7 };
                            newTask.Name = GetNewName(TestElementTypeUtil.GetDisplayName(newTaskType), action.Tasks.Select(p => p.Name).ToList());
                            break;

                        case TestElementType.WebServiceTask:
                            // A new web service task is set up for REST with an Accept header
                            // asking for JSON, plus one enabled validation that expects HTTP 200.
                            newTask = new WebServiceTaskDefinition { WebServiceType = WebServiceType.Rest, ValidationType = ValidationType.HttpRequestResult, Headers = new List<WebServiceHeader> { new WebServiceHeader { Enabled = true, Name = "Accept", Value = "application/json", Description = "The Accept request HTTP header advertises which content types, expressed as MIME types, the client is able to understand." } } };
                            newTask.Validations.Add(new HttpRequestResultValidation { Enabled = true, ExpectedStatusCode = System.Net.HttpStatusCode.OK });
                            newTask.Name = GetNewName(TestElementTypeUtil.GetDisplayName(newTaskType), action.Tasks.Select(p => p.Name).ToList());
                            break;

                        case TestElementType.JavascriptTask:
                            // A new JavaScript task starts with an enabled script that calls
                            // callback with the string 'false'.
                            newTask = new JavascriptTaskDefinition { JsScript = new JsScript { Enabled = true, Script = "callback('false')" } };
                            newTask.Name = GetNewName(TestElementTypeUtil.GetDisplayName(newTaskType), action.Tasks.Select(p => p.Name).ToList());
                            break;
                    }
                }

                // The Id is taken before the task is added. Sequence starts equal to the Id, and
                // the ResetChildrenSequence call at the end then renumbers the action's tasks.
                newTask.Id = BaseTaskDefinition.GetNextTaskId(action);
                newTask.Sequence = newTask.Id;

                action.Tasks.Add(newTask);

                TreeNode childNode = TreeViewModel.CreateTaskNode(newTask);
                actionNode.Nodes.Add(childNode);

                SetScenarioSuiteChangeStatus(true);

                _view.SelectedSuiteSourceNode = childNode;

                ProcessTabDetailVisibility();

                action.ResetChildrenSequence();
            }
        }

        /// <summary>
        /// Returns two environments, development and production, whose names and descriptions come
        /// from resources.
        /// </summary>
        private List<DevelopmentEnvironment> GetDefaultEnvironments() {
            var environments = new List<DevelopmentEnvironment> {
                new DevelopmentEnvironment { Name = ResourceUtil.GetResource(_resourceManager, "lblDevelopmentEnvironmentName"), Description = ResourceUtil.GetResource(_resourceManager, "lblDevelopmentEnvironmentDescription") },
                new DevelopmentEnvironment { Name = ResourceUtil.GetResource(_resourceManager, "lblProductionEnvironmentName"), Description = ResourceUtil.GetResource(_resourceManager, "lblProductionEnvironmentDescription") },
            };

            return environments;
        }

        /// <summary>
        /// Resets the collected messages and the current step, but not the selected destination,
        /// which ShowFirstMessageMaker sets.
        /// </summary>
        private void ClearDestinationMessages() {
            _sendingMessages = null;
            _receivingMessages = null;
            _newScenarioMessagesCurrentDestination = null;
        }

        /// <summary>
        /// Starts the message-building flow: it clears earlier messages, records the chosen
        /// destination and shows the first message maker.
        /// </summary>
        private void ShowFirstMessageMaker(Almevan.Shared.UI.Presentation.DestinationType destination) {
            ClearDestinationMessages();
            _newScenarioMessagesSelectedDestination = destination;
            ShowNextMessageMaker();
        }

        /// <summary>
        /// Moves the destination state forward one step. With Both, the current destination goes
        /// null to Sending to Receiving, showing a maker at each step; the next call after
        /// Receiving builds the scenario. With a single destination, the first call shows that
        /// maker and the next call builds the scenario.
        /// </summary>
        private void ShowNextMessageMaker() {
            var show = false;

            if (_newScenarioMessagesSelectedDestination == Almevan.Shared.UI.Presentation.DestinationType.Both) {

                if (_newScenarioMessagesCurrentDestination == null) {
                    _newScenarioMessagesCurrentDestination = Almevan.Shared.UI.Presentation.DestinationType.Sending;
                    show = true;
                }
                else if (_newScenarioMessagesCurrentDestination == Almevan.Shared.UI.Presentation.DestinationType.Sending) {
                    _newScenarioMessagesCurrentDestination = Almevan.Shared.UI.Presentation.DestinationType.Receiving;
                    show = true;
                }
            }
            else {

                if (_newScenarioMessagesCurrentDestination == null) {
                    _newScenarioMessagesCurrentDestination = _newScenarioMessagesSelectedDestination;
                    show = true;
                }
            }

            if (show) {
                // Value is safe to read here, because every branch that sets show to true has just
                // assigned the current destination.
                ShowMessageMaker(_newScenarioMessagesCurrentDestination.Value);
            }
            else {
                CreateNewScenarioUsingMessages();
            }
        }

        #endregion

        #endregion

    }
}
