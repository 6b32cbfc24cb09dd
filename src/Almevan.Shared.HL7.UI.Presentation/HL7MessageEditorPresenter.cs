/*
 * Presents a raw HL7 text in an editor view and keeps a parsed tree and a validation error list in
 * step with it. RegisterView wires the view's events and calls DisplayData, which resolves a
 * specification for the message and then runs ValideAndBuildTree. Tree nodes and validation errors
 * are mapped back to character ranges of the raw text by a chain of Get*ContentAndPosition helpers
 * that narrow from message to segment, field, component and subcomponent. Element edits run in a
 * child content editor presenter, whose changes are spliced into _view.HL7Message.Message and
 * trigger a fresh validation. OK saves the text when a file is attached, raises
 * HL7Message_DataChanged and closes the view; UnregisterView should follow so the view's handlers
 * are detached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Text;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared;
using Almevan.ServerAdapter.HL7;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using Almevan.ServerAdapter;

namespace Almevan.Shared.HL7.UI.Presentation
{
    using Message = Almevan.Shared.HL7.Message.Message;
    #region public class HL7MessageEditorPresenter : PresenterBase
    /// <summary>
    /// HL7 message edition Presenter
    /// </summary>
    public class HL7MessageEditorPresenter : PresenterBase
    {
        #region Private members

        /// <summary>
        /// Assigned only once the base class reports the view as registered, so it stays null if
        /// registration failed; UnregisterView checks it before detaching handlers.
        /// </summary>
        private IHL7MessageEditorView _view;
        /// <summary>
        /// Used for every title, message and menu label looked up by key in this presenter, so it
        /// must be set before DisplayData shows its questions.
        /// </summary>
        private ResourceManager _resourceManager;
        /// <summary>
        /// The model given to the constructor; DisplayData may fill in its SpecificationId and then
        /// hands this same reference to the view as its HL7Message.
        /// </summary>
        private HL7MessageEditorModel _data;
        #endregion

        /// <summary>
        /// New data step was created
        /// </summary>
        public event EventHandler<HL7MessageEditorEventArgs> HL7Message_DataChanged;

        /// <summary>
        /// Identifies the closed of view event
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageEditorPresenter" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public HL7MessageEditorPresenter(HL7MessageEditorModel data)
        {
            // Nothing is shown or validated here; the data is only displayed once RegisterView
            // succeeds.
            _data = data;
        }

        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">View to register</param>
        /// <param name="resourceManager">Resource manager to get the view's resources</param>
        public void RegisterView(IHL7MessageEditorView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration decides IsViewRegistered; when it is false, no field is
                // set, no handler is attached and nothing is displayed.
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // The hide-empty flag comes from application settings; SelectElementInTree
                    // later reads it back from the view so that a node search matches what the
                    // tree actually shows.
                    _view.HideEmptyElements = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.HL7MessageEditorHideEmptyElement, false, true);

                    // View events
                    _view.HL7Message_DataChanged += View_HL7Message_DataChanged;
                    // Each of the eight subscriptions made here has a matching removal in
                    // UnregisterView; a handler added here without a removal there keeps this
                    // presenter referenced by the view.
                    _view.Ok_Clicked += View_Ok_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.Form_Closed += View_Form_Closed;
                    _view.HL7Message_Actions_Needed += View_HL7Message_Actions_Needed;
                    _view.HL7Message_NodeMouseDoubleClicked += View_HL7Message_NodeMouseDoubleClicked;
                    _view.HL7Message_SelectionChanged += View_HL7Message_SelectionChanged;
                    _view.Validator_SelectionChanged += View_Validator_SelectionChanged;

                    // Must come after _view and _resourceManager are assigned, because DisplayData
                    // asks questions through the view and reads its resource strings.
                    DisplayData(_data);
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere above is reported as a user error, and the view may be left
                // with only part of its handlers attached.
                base.ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Unregisters view event handlers.
        /// </summary>
        public void UnregisterView()
        {
            // Any exception while detaching is swallowed, so closing never fails here; _view is
            // not reset, and removing a delegate that is no longer attached is a no-op in C#, so a
            // second call is harmless.
            try
            {
                if (_view != null)
                {
                    // View events
                    _view.HL7Message_DataChanged -= View_HL7Message_DataChanged;
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.Form_Closed -= View_Form_Closed;
                    _view.HL7Message_Actions_Needed -= View_HL7Message_Actions_Needed;
                    _view.HL7Message_NodeMouseDoubleClicked -= View_HL7Message_NodeMouseDoubleClicked;
                    _view.HL7Message_SelectionChanged -= View_HL7Message_SelectionChanged;
                    _view.Validator_SelectionChanged -= View_Validator_SelectionChanged;
                }
            }
            catch
            {
            }
        }

        #region Private members - Event handler

        /// <summary>
        /// Views the HL7 message data changed.
        /// </summary>
        /// <param name="sender">The <see cref="HL7MessageEditorView"/>.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_HL7Message_DataChanged(object sender, EventArgs e)
        {
            try
            {
                // Every text change in the view re-parses and re-validates the whole text,
                // rebuilding the tree and the error list from scratch.
                ValideAndBuildTree(_view.HL7Message);
            }
            catch (Exception ex)
            {
                // Uses the overload without an error type, unlike the other handlers in this
                // presenter.
                base.ManageException(ex); // Non-critical exception
            }
        }

        /// <summary>
        /// HL7s the message validator error tree view selected index changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_Validator_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Turns the chosen validation error into an underlined range of the text and,
                // where possible, a matching tree selection.
                var selectedValidationError = _view.SelectedValidationError;
                if (selectedValidationError != null && selectedValidationError.ValidationError != null)
                {
                    var errorArgs = selectedValidationError.ValidationError;

                    // An error carrying its own end position is underlined directly; an
                    // EndIndexCharacter of 0 means no explicit range, so the message object is
                    // located instead.
                    if (errorArgs.EndIndexCharacter > 0)
                    {
                        _view.UnderlineText(errorArgs.StartIndexCharacter, errorArgs.EndIndexCharacter);
                    }
                    else if (errorArgs.MessageObject != null)
                    {
                        var textToFind = errorArgs.Message;
                        var messageObject = errorArgs.MessageObject;
                        var message = string.Empty;
                        int indexStart;
                        int indexEnd;
                        Segment segmentObject = null;
                        Field fieldObject = null;
                        Component componentObject = null;
                        SubComponent subComponentObject = null;

                        // With one root node the message is the first in the text; with several,
                        // the position of the root node holding this message object tells
                        // FindMessageInString which occurrence to return.
                        var index = 0;
                        var rootNodes = _view.RootNodes;
                        if (rootNodes.Count > 1)
                        {
                            index = rootNodes.FindIndex(entry => (entry is EditorMessageTreeNode) && ((EditorMessageTreeNode)entry).Message == messageObject);
                        }
                        
                        // Yields the text of this message plus its absolute start and end in the
                        // editor text; these offsets are the base that the element steps below add
                        // to.
                        message = HL7MessageReader.FindMessageInString(messageObject, _view.HL7Message.Message, index, out indexStart, out indexEnd);
                        // The error's own Message text must equal the message as found in the
                        // current text; a difference means the text changed since validation, and
                        // the exception reaches the catch below as a user error.
                        if (!string.IsNullOrEmpty(textToFind) && !message.Equals(textToFind))
                        {
                            throw new Exception("Validation error doesn't correspond to the actual message");
                        }

                        // Without an Element the whole message is underlined and all four element
                        // objects stay null, so the tree selection targets the message alone.
                        if (selectedValidationError.Element != null)
                        {
                            // Fills the segment, field, component and subcomponent that contain
                            // the error's element; each helper below leaves text and indexes
                            // untouched when its object is null, so narrowing stops at the first
                            // missing level.
                            messageObject.FindElementParent(errorArgs.CurrentElement, out segmentObject, out fieldObject, out componentObject, out subComponentObject);
                            string repetitionDelimiter = messageObject.RepeatDelimiter;
                            string componentDelimiter = messageObject.ComponentDelimiter;
                            string subcomponentDelimiter = messageObject.SubComponentDelimiter;
                            string escapeDelimiter = messageObject.EscapeDelimiter;

                            // Each step searches only the text returned by the previous step and
                            // adds its relative offsets to indexStart. Example: message at 100,
                            // segment at 20..45 inside it gives 120..145; a field at 4..9 inside
                            // that segment gives 124..129.
                            message = GetSegmentContentAndPosition(segmentObject, messageObject, message, ref indexStart, ref indexEnd);
                            message = GetFieldContentAndPosition(fieldObject, segmentObject, message, messageObject.FieldDelimiter, repetitionDelimiter, escapeDelimiter, ref indexStart, ref indexEnd);
                            message = GetComponentContentAndPosition(componentObject, fieldObject, message, componentDelimiter, escapeDelimiter, ref indexStart, ref indexEnd);
                            message = GetSubComponentContentAndPosition(subComponentObject, componentObject, message, subcomponentDelimiter, escapeDelimiter, ref indexStart, ref indexEnd);
                        }

                        // Underlines the narrowed range before selecting the element in the tree.
                        _view.UnderlineText(indexStart, indexEnd);
                        // The tree selection below is made by code; while this handler is
                        // detached, View_HL7Message_SelectionChanged does not run, so the
                        // underline just drawn and the chosen error are not cleared.
                        _view.HL7Message_SelectionChanged -= View_HL7Message_SelectionChanged;
                            SelectElementInTree(new MessageSelectionArgs() { Message = messageObject, SegmentObject = segmentObject, FieldObject = fieldObject, ComponentObject = componentObject, SubComponentObject = subComponentObject });
                        _view.HL7Message_SelectionChanged += View_HL7Message_SelectionChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// Views the HL7 message actions needed.
        /// </summary>
        /// <param name="sender">The <see cref="HL7MessageEditorView"/>.</param>
        /// <param name="e">The <see cref="Almevan.Shared.UI.Presentation.NodeSelectionActionsNeededEventArgs"/> instance containing the event data.</param>
        private void View_HL7Message_Actions_Needed(object sender, NodeSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Segment nodes get an insert or edit entry; field, component and subcomponent
                // nodes get an edit entry; any other node kind gets no actions.
                if (HL7MessageTreeModel.IsSegmentNode(e.BaseNode))
                {
                    ManageSegmentNodeActionsNeeded(e);
                }
                else if (HL7MessageTreeModel.IsFieldNode(e.BaseNode) || HL7MessageTreeModel.IsComponentNode(e.BaseNode) || HL7MessageTreeModel.IsSubComponentNode(e.BaseNode))
                {
                    ManageFieldNodeActionsNeeded(e);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// Views the HL7 message node mouse double clicked.
        /// </summary>
        /// <param name="sender">The <see cref="HL7MessageEditorView"/>.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_HL7Message_NodeMouseDoubleClicked(object sender, EventArgs e)
        {
            try
            {
                // A double click acts like the node's menu action: segments go to
                // InsertNewSegment, which only adds text for a segment node that has no Segment
                // object yet, and the other element kinds open the content editor.
                BaseNode selectedNode = _view.SelectedHL7MessageNode;
                if (HL7MessageTreeModel.IsSegmentNode(selectedNode))
                {
                    InsertNewSegment(selectedNode as EditorSegmentTreeNode);
                }
                else if (HL7MessageTreeModel.IsFieldNode(selectedNode) || HL7MessageTreeModel.IsComponentNode(selectedNode) || HL7MessageTreeModel.IsSubComponentNode(selectedNode))
                {
                    EditElement(selectedNode as BaseEditorNode);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// View Ok Clicked
        /// </summary>
        /// <param name="sender">The <see cref="HL7MessageEditorView"/>.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Saving to disk happens only when a message file is attached; otherwise the text
                // is passed back only through the event below.
                if (_view.HL7Message.MessageFile != null)
                {
                    try
                    {
                        _view.ShowSavingIcon();
                        // Writes the whole current text to the file's usable full name, using the
                        // adapter's loaded specifications.
                        HL7MessageWriter.SaveMessagesToFile(_view.HL7Message.Message, Adapter.Instance.Specifications, _view.HL7Message.MessageFile.UsableFullName);
                        if (_view.HL7Message.MessageFile.UseLibrary)
                        {
                            // Files marked as library files are also imported into, or replaced
                            // in, the document library after the write.
                            DocumentLibraryUtil.Instance.ImportOrReplaceDocument(_view.HL7Message.MessageFile);
                        }
                        _view.HideSavingIcon();
                    }
                    catch (GenericException gex)
                    {
                        // A GenericException from saving is shown as a critical error, and
                        // execution then goes on, so the event is still raised and the editor
                        // closed; any other exception goes to the outer catch, and neither of
                        // those then happens.
                        _view.HideSavingIcon();
                        _view.ShowError(new ErrorMessage(ErrorType.Critical, gex.Title, gex.Message, null));
                    }
                }

                // The event carries the current text and specification id, the two values a
                // listener needs to take over the edited message.
                var eventArgs = new HL7MessageEditorEventArgs(_view.HL7Message.Message, _view.HL7Message.SpecificationId);
                OnHL7Message_DataChanged(this, eventArgs);
                // Settings are saved on OK and on Cancel alike, before the view closes.
                ApplicationContext.Instance.SaveAppSettings();
                _view.CloseHL7MessageEditor();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// View Cancel Clicked
        /// </summary>
        /// <param name="sender">The <see cref="HL7MessageEditorView"/>.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Cancel closes without raising HL7Message_DataChanged, so listeners never get the
                // edited text.
                ApplicationContext.Instance.SaveAppSettings();
                _view.CloseHL7MessageEditor();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// View Form Closed event
        /// </summary>
        /// <param name="sender">The <see cref="HL7MessageEditorView"/>.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_Form_Closed(object sender, EventArgs e)
        {
            // Has no try/catch, so an exception from a Closed listener reaches the view's own
            // event code.
            OnClosed(this, e);
        }

        /// <summary>
        /// View node selection changed.
        /// </summary>
        /// <param name="sender">The <see cref="HL7MessageEditorView"/>.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_HL7Message_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Builds the same content model the editor uses, only to obtain the node's
                // character range.
                HL7ContentEditorModel contentModel = GetNodeContentModel(_view.SelectedHL7MessageNode);
                // Text is selected only for an existing, non-empty element; for nodes that map to
                // no text, any selection is cleared.
                if (contentModel != null && contentModel.Element != null && !contentModel.ElementCreated)
                {
                    // MessageIndexStart is passed with the element range so the view also knows
                    // where the containing message starts.
                    _view.SelectText(contentModel.IndexStart, contentModel.IndexEnd, contentModel.MessageIndexStart);
                }
                else
                {
                    _view.ClearAllSelection();
                }
                // A tree selection made by the user ends any validation error selection, keeping
                // the error list and the tree from pointing at different places.
                _view.ClearValidationErrorSelection();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// Insert a new segment under the current selected segment node
        /// </summary>
        /// <param name="e">Arguments</param>
        private void InsertNewSegment(MenuEntryEventArgs e)
        {
            try
            {
                // Menu callbacks receive the node stored as MenuEntry.Value in
                // ManageSegmentNodeActionsNeeded; the cast gives null for any other type.
                InsertNewSegment(e.MenuEntry.Value as EditorSegmentTreeNode);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// Edit the current selected node element
        /// </summary>
        /// <param name="e">Arguments</param>
        private void EditElement(MenuEntryEventArgs e)
        {
            try
            {
                // Value holds the node stored by ManageSegmentNodeActionsNeeded or
                // ManageFieldNodeActionsNeeded.
                EditElement(e.MenuEntry.Value as BaseEditorNode);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// Handles the HL7ContentEditor_DataChanged event of the HL7ContentEditorPresenter.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Almevan.Shared.HL7.UI.Presentation.HL7ContentEditorDataChangedEventArgs"/> instance containing the event data.</param>
        private void HL7ContentEditorPresenter_HL7ContentEditor_DataChanged(object sender, HL7ContentEditorDataChangedEventArgs e)
        {
            // Called by a child content editor presenter; events with no content are ignored.
            if (e != null && e.Content != null)
            {
                try
                {
                    // For an existing element the old text is replaced in place. Example:
                    // IndexStart 40 with ContentTextBefore "123" and ContentText "45678" removes
                    // three characters at 40 and inserts five there, so all later text moves right
                    // by two.
                    if (!e.Content.ElementCreated)
                    {
                        // The length removed is that of the text captured when the content model
                        // was built, so the text must not have changed at IndexStart since then.
                        HL7MessageEditorModel modelToUpdate = _view.HL7Message;
                        StringBuilder sb = new StringBuilder(modelToUpdate.Message);
                        sb = sb.Remove(e.Content.IndexStart, e.Content.ContentTextBefore.Length);
                        sb = sb.Insert(e.Content.IndexStart, e.Content.ContentText);
                        modelToUpdate.Message = sb.ToString();
                        // Assigning the model back to the view is how the edited text reaches the
                        // view.
                        _view.HL7Message = modelToUpdate;
                    }
                    else if (_view.SelectedHL7MessageNode == e.Content.EditorNode)
                    {
                        // Content marked as ElementCreated is added only while the edited node is
                        // still the selected tree node; if the selection moved on, the content is
                        // dropped.
                        InsertNewContent(e.Content.EditorNode, e.Content.ContentText);
                    }
                }
                catch (Exception ex)
                {
                    base.ManageException(ErrorType.User, ex); // Non-critical exception
                }
            }
        }

        /// <summary>
        /// Handles the Closed event of the HL7ContentEditorPresenter.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void HL7ContentEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // Detaches both handlers attached in EditElement, so a closed child presenter no
                // longer calls back into this one.
                HL7ContentEditorPresenter presenter = sender as HL7ContentEditorPresenter;
                if (presenter != null)
                {
                    presenter.HL7ContentEditor_DataChanged -= HL7ContentEditorPresenter_HL7ContentEditor_DataChanged;
                    presenter.Closed -= HL7ContentEditorPresenter_Closed;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// Called when [HL7 message data changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event data.</param>
        private void OnHL7Message_DataChanged(object sender, HL7MessageEditorEventArgs e)
        {
            // With no subscribers the event is simply not raised.
            if (HL7Message_DataChanged != null)
            {
                HL7Message_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Called when [closed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnClosed(object sender, EventArgs e)
        {
            if (Closed != null)
            {
                Closed(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// Displays the data.
        /// </summary>
        /// <param name="data">The data.</param>
        private void DisplayData(HL7MessageEditorModel data)
        {
            try
            {
                // The text is parsed first only to learn the message type, version and structure
                // id that the specification choice below depends on.
                var message = Message.CreateMessageFromString(data.Message);
                _view.ShowLoadingIcon();
                // The library lookup is wrapped in the loading icon because it may take a while.
                Library mainLibrary = DocumentLibraryUtil.ReuseOrGetLibrary();
                _view.HideLoadingIcon();

                // A specification is looked for only when a library is available and the message
                // has a type and structure id; otherwise the tree is disabled, but the text is
                // still shown and validated.
                if (mainLibrary != null && message != null && message.IsMessageTypePresent && !string.IsNullOrEmpty(message.MsgStructID))
                {
                    var showProfiles = false;
                    LibraryDocument profile = null;
                    // With no specification on the model and no reference specification in use,
                    // the user is asked whether to pick one.
                    if (string.IsNullOrEmpty(data.SpecificationId) && !Context.Instance.UseReferenceSpecification)
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageEditor_NoReferenceSpecificationSelectedQuestion");
                        var message1 = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageEditor_NoReferenceSpecificationSelectedQuestion");
                        if (_view.ShowQuestion(new QuestionMessage(title, message1, MessageBoxButton.YesNo)) == DialogResult.Yes)
                        {
                            showProfiles = true;
                            var libraryFolder = mainLibrary.GetFolder("HL7Reference");
                            // On Yes, the proposed profile is the first HL7 profile in the
                            // HL7Reference folder whose Version property equals the message
                            // version; null if the folder or such a profile is missing.
                            profile = (libraryFolder != null) ? libraryFolder.LibraryDocuments.Where(d => d.Type == DocumentPackageType.HL7_Profile && d.GetPropertyValue(LibraryDocumentPropertyType.Version) == message.Version).FirstOrDefault() : null;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(data.SpecificationId))
                        {
                            // A model without its own specification falls back to the context's
                            // reference specification.
                            data.SpecificationId = Context.Instance.ReferenceSpecificationId;
                        }

                        _view.ShowLoadingIcon();
                        var profileDefinition = !string.IsNullOrEmpty(data.SpecificationId) ? DocumentLibraryHL7Util.GetSpecificationDefinition(data.SpecificationId) : null;
                        _view.HideLoadingIcon();

                        // If no definition can be loaded, or it lacks this message structure, the
                        // current specification document is preselected and the user is asked
                        // whether to choose another.
                        if (profileDefinition == null || !profileDefinition.ContainsMessage(message.MsgStructID))
                        {
                            profile = mainLibrary.GetDocumentById(data.SpecificationId);
                            showProfiles = AskToUseAnotherReferenceSpecification(message.MsgStructID);
                        }
                    }

                    if (showProfiles)
                    {
                        var selectedProfile = ShowReferenceSpecificationSelection(message.MsgStructID, profile);
                        // An empty result, for instance from a cancelled dialog, keeps the
                        // previous SpecificationId, which may still be empty.
                        if (!string.IsNullOrEmpty(selectedProfile))
                        {
                            data.SpecificationId = selectedProfile;
                        }
                    }
                }
                else
                {
                    _view.HL7MessageTreeEnabled = false;
                }

                // The model must be on the view before validation, because ValideAndBuildTree
                // reads VariableNames and fills ValidationErrors through _view.HL7Message.
                _view.HL7Message = data;
                ValideAndBuildTree(data);
            }
            catch (GenericException gex)
            {
                // On a GenericException the model is never assigned to the view and no tree is
                // built; only the error is shown.
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.Critical, gex.Title, gex.Message, null));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// Inserts the new content.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="contentToAdd">The content to add.</param>
        private void InsertNewContent(BaseNode node, string contentToAdd)
        {
            // The message range stays at -1 and its text empty when the node has no message
            // parent, and that empty text is what BuildMissingContent then receives.
            EditorMessageTreeNode messageTreeNode = null;
            int indexStartMessage = -1;
            int indexEndMessage = -1;
            string messageString = string.Empty;

            HL7MessageTreeModel.FindParent(node, out messageTreeNode);
            if (messageTreeNode != null && messageTreeNode.Message != null)
            {
                // Same occurrence lookup as in the validator handler: with several root nodes, the
                // node holding this message picks which copy in the text is found.
                var index = 0;
                var rootNodes = _view.RootNodes;
                if (rootNodes.Count > 1)
                {
                    index = rootNodes.FindIndex(entry => (entry is EditorMessageTreeNode) && ((entry as EditorMessageTreeNode).Message == messageTreeNode.Message));
                }
                messageString = HL7MessageReader.FindMessageInString(messageTreeNode.Message, _view.HL7Message.Message, index, out indexStartMessage, out indexEndMessage);
            }

            int indexToInsert;
            // Returns the text needed to create the node's missing structure, and sets
            // indexToInsert, which is used directly as an offset into the whole editor text.
            string contentToInsert = HL7MessageTreeModel.BuildMissingContent(node, messageString, out indexToInsert);
            var modelToUpdate = _view.HL7Message;
            var sb = new StringBuilder(modelToUpdate.Message);
            // The missing structure and the new content go in as one insertion, so the new content
            // lands right after the structure it needs.
            sb = sb.Insert(indexToInsert, contentToInsert + contentToAdd);
            modelToUpdate.Message = sb.ToString();
            // Writing the model back is how the inserted text reaches the view.
            _view.HL7Message = modelToUpdate;
        }

        /// <summary>
        /// Asks to use another reference specification.
        /// </summary>
        /// <param name="msgStructID">The MSG struct identifier.</param>
        /// <returns></returns>
        private bool AskToUseAnotherReferenceSpecification(string msgStructID)
        {
            // The structure id is put into the resource text with string.Format, so that text is
            // expected to contain a {0} placeholder.
            var title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageEditor_RefrenceSpecificationDoesntContainMessage");
            var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblHL7MessageEditor_RefrenceSpecificationDoesntContainMessage"), msgStructID);
            // Only an explicit Yes counts as consent.
            return _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
        }

        /// <summary>
        /// Shows the dialog box to select a reference specification.
        /// </summary>
        /// <param name="msgStructID">The MSG struct identifier.</param>
        /// <param name="defaultLibraryDocument">The default Document to be checked in the Dialog box.</param>
        /// <returns></returns>
        private string ShowReferenceSpecificationSelection(string msgStructID, LibraryDocument defaultLibraryDocument)
        {
            // Shows the library dialog until the user picks a usable profile that contains the
            // structure, cancels, or declines another try; null means nothing was chosen.
            var showDialogWindow = true;
            while (showDialogWindow)
            {
                showDialogWindow = false;
                var title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageEditorSelectProfile");
                var checkboxLabel = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageEditorUseAsReferenceProfile");

                // The same default document is preselected on every loop, and the checkbox starts
                // checked only when no reference specification is in use yet.
                var model = new OpenSaveLibraryItemModel()
                {
                    Title = title,
                    Type = OpenSaveLibraryItemType.LibraryOnly,
                    Filter = DocumentPackageType.HL7_Profile,
                    OpenType = OpenDialogType.ExistingFile, // Open types
                    BrowseLocalVisible = false,
                    SelectedLibraryDocument = defaultLibraryDocument,
                    CustomProperty1 = new CustomProperty() { DisplayName = checkboxLabel, Value = !Context.Instance.UseReferenceSpecification }
                };

                var openResult = _view.ShowLibraryOpenDialog(model);
                // A cancelled dialog or an entry outside the library ends the loop, and the method
                // returns null.
                if (openResult != null && openResult.OpenEntry != null && openResult.OpenEntry.LibraryExists)
                {
                    var libraryDocument = openResult.OpenEntry.LibraryFile.LibraryDocument;
                    _view.ShowLoadingIcon();
                    var profileDefinition = libraryDocument != null ? DocumentLibraryHL7Util.GetSpecificationDefinition(libraryDocument.Id) : null;
                    _view.HideLoadingIcon();

                    // A document whose definition cannot be loaded triggers a warning and shows
                    // the dialog again.
                    if (libraryDocument == null || profileDefinition == null)
                    {
                        var titleInvalidProfile = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessageEditor_InvalidSpecificationDefinition");
                        var messageInvalidProfile = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageEditor_InvalidSpecificationDefinition");
                        _view.ShowWarning(new WarningMessage(titleInvalidProfile, messageInvalidProfile));
                        showDialogWindow = true;
                    }
                    else if (!profileDefinition.ContainsMessage(msgStructID))
                    {
                        // A valid profile lacking the structure asks again: Yes reopens the
                        // dialog, No ends the loop with null.
                        showDialogWindow = AskToUseAnotherReferenceSpecification(msgStructID);
                    }
                    else
                    {
                        // The checkbox value is read back from the model object given to the
                        // dialog; when checked, the choice becomes the context's reference
                        // specification for later messages too.
                        if (model.CustomProperty1.Value)
                        {
                            Context.Instance.UseReferenceSpecification = true;
                            Context.Instance.ReferenceSpecificationId = libraryDocument.Id;
                        }

                        return libraryDocument.Id;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Validate HL7 Message and puit error in the tree
        /// </summary>
        /// <param name="messageModel">The message model.</param>
        private void ValideAndBuildTree(HL7MessageEditorModel messageModel)
        {
            try
            {
                // The loading icon is hidden on the success path and in every catch, so no error
                // path leaves it shown.
                _view.ShowLoadingIcon();
                var errors = new List<HL7MessageValidationErrorEventArgs>();
                SpecificationDefinition profile = Adapter.Instance.GetSpecificationDefinition(messageModel.SpecificationId);
                var messageValidatorOptions = Context.Instance.HL7MessageValidatorOptions;

                // The text may hold several messages; all are parsed and validated against the
                // model's specification, and each problem is added to errors.
                List<Message> messages = Message.CreateAndValidateMessagesFromString(messageModel.Message, messageModel.SpecificationId, Adapter.Instance.Specifications, 
                    _view.HL7Message.VariableNames, messageValidatorOptions, errors);

                // The tree is rebuilt before the error list, from the freshly parsed messages and
                // the loaded definition.
                _view.RefreshMessagesTree(messages, profile);

                // With list change events off, clearing and refilling raises no per-item
                // notifications; ResetBindings then sends one refresh to the bound view.
                _view.HL7Message.ValidationErrors.RaiseListChangedEvents = false;
                _view.HL7Message.ValidationErrors.Clear();

                var i = 0;
                foreach (var err in errors)
                {
                    // Errors are numbered from 0 in the order the validator reported them.
                    _view.HL7Message.ValidationErrors.Add(new HL7MessageValidationError(i++, err));
                }

                _view.HL7Message.ValidationErrors.RaiseListChangedEvents = true;
                _view.HL7Message.ValidationErrors.ResetBindings();
                // The old error objects were just replaced, so any selection pointing at them is
                // cleared.
                _view.ClearValidationErrorSelection();
                _view.HideLoadingIcon();
            }
            catch (HL7MessageReaderException hlm7ex)
            {
                _view.HideLoadingIcon();
                base.ManageException(ErrorType.User, "ttlHL7MessageEditorHL7MessageReaderError", "lblHL7MessageEditorHL7MessageReaderError", hlm7ex);
            }
            catch (HL7MessageTreeModelCreationException hlm7tex)
            {
                _view.HideLoadingIcon();
                base.ManageException(ErrorType.User, "ttlHL7MessageEditorHL7MessageTreeModelCreationError", "lblHL7MessageEditorHL7MessageTreeModelCreationError", hlm7tex);
            }
            catch (XmlMessageWriterException xmlex)
            {
                _view.HideLoadingIcon();
                base.ManageException(ErrorType.User, "ttlHL7MessageEditorXmlMessageWriterError", "lblHL7MessageEditorXmlMessageWriterError", xmlex);
            }
            catch (Exception ex)
            {
                _view.HideLoadingIcon();
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }
        }

        /// <summary>
        /// Gets the node content model.
        /// </summary>
        /// <param name="currentNode">The current node.</param>
        /// <returns></returns>
        private HL7ContentEditorModel GetNodeContentModel(BaseNode currentNode)
        {
            // Returns null for nodes that are not editor nodes, and also when an exception is
            // caught, which is reported as a user error first.
            HL7ContentEditorModel contentModel = null;
            
            try
            {
                if (currentNode is BaseEditorNode)
                {
                    var editorNode = (BaseEditorNode)currentNode;
                    EditorMessageTreeNode messageNode;
                    EditorSegmentTreeNode segmentNode;
                    EditorFieldTreeNode fieldNode;
                    EditorComponentTreeNode componentNode;
                    EditorSubComponentTreeNode subcomponentNode;

                    // Walks up from the node and fills each ancestor level that exists; levels
                    // above or below the node stay null.
                    HL7MessageTreeModel.FindParent(currentNode, out messageNode, out segmentNode, out fieldNode, out componentNode, out subcomponentNode);

                    // A segment group counts as empty based on its segments, via
                    // CheckSegmentGroupIsEmpty; every other node uses its own IsEmpty flag.
                    var isEmptyNode = HL7MessageTreeModel.IsSegmentGroupNode(currentNode) ? 
                        HL7MessageTreeModel.CheckSegmentGroupIsEmpty(currentNode) : editorNode.IsEmpty;

                    // Empty nodes give the content model no object to edit.
                    var nodeObject = isEmptyNode ? null : editorNode.Object;
                    // The definition is looked up by the model's specification id among the
                    // adapter's loaded specifications; an unknown id gives null.
                    var profileDefinition = Adapter.Instance.Specifications.ContainsKey(_view.HL7Message.SpecificationId) ? Adapter.Instance.Specifications[_view.HL7Message.SpecificationId] : null;

                    contentModel = new HL7ContentEditorModel(editorNode, nodeObject, _view.HL7Message.Generators, profileDefinition, _view.HL7Message.IsReadOnly)
                    {
                        UseVariableEnabled = _view.HL7Message.UseVariableEnabled
                    };
                    // Variable creation settings are copied only when enabled; otherwise the
                    // content model keeps its own values.
                    if (_view.HL7Message.CreateVariableEnabled)
                    {
                        contentModel.CreateVariableEnabled = _view.HL7Message.CreateVariableEnabled;
                        contentModel.CreateVariableText = _view.HL7Message.CreateVariableText;
                    }

                    // Missing levels are marked with an empty segment name and -1 positions.
                    contentModel.Segment = (segmentNode != null) ? segmentNode.Name : string.Empty;
                    contentModel.Field = (fieldNode != null) ? fieldNode.FieldPosition : -1;
                    contentModel.Component = (componentNode != null) ? componentNode.ComponentPosition : -1;
                    contentModel.SubComponent = (subcomponentNode != null) ? subcomponentNode.SubComponentPosition : -1;

                    // For an empty node no range is computed, so IndexStart, IndexEnd and
                    // ContentTextBefore keep the values the content model starts with.
                    if (!isEmptyNode)
                    {          
                        var messageIndexStart = -1;
                        var messageIndexEnd = -1;
                        var messageString = string.Empty;

                        if (messageNode != null && messageNode.Message != null)
                        {
                            var index = 0;
                            var rootNodes = _view.RootNodes;
                            if (rootNodes.Count > 1)
                            {
                                // Here the message's position among the root nodes is found by
                                // reference to the node itself, where the other lookups match on
                                // the Message object.
                                index = rootNodes.IndexOf(messageNode);
                            }
                            messageString = HL7MessageReader.FindMessageInString(messageNode.Message, _view.HL7Message.Message, index, out messageIndexStart, out messageIndexEnd);
                            contentModel.MessageIndexStart = messageIndexStart;
                        }

                        if (HL7MessageTreeModel.IsSegmentGroupNode(currentNode))
                        {
                            // A segment group is narrowed to the span from its first to its last
                            // segment before the single-level steps below run.
                            messageString = GetSegmentGroupContentAndPosition(currentNode, messageNode.Message, messageString, ref messageIndexStart, ref messageIndexEnd);
                        }

                        string repetitionDelimiter = messageNode.Message.RepeatDelimiter;
                        string componentDelimiter = messageNode.Message.ComponentDelimiter;
                        string subcomponentDelimiter = messageNode.Message.SubComponentDelimiter;
                        string escapeDelimiter = messageNode.Message.EscapeDelimiter;

                        // Same narrowing order as in the validator handler; each step's offsets
                        // are relative to the text returned by the step before it.
                        messageString = GetSegmentContentAndPosition(segmentNode != null ? segmentNode.Segment : null, messageNode.Message, messageString, ref messageIndexStart, ref messageIndexEnd);
                        messageString = GetFieldContentAndPosition(fieldNode != null ? fieldNode.Field : null, segmentNode != null ? segmentNode.Segment : null, messageString, messageNode.Message.FieldDelimiter, repetitionDelimiter, escapeDelimiter, ref messageIndexStart, ref messageIndexEnd);
                        messageString = GetComponentContentAndPosition(componentNode != null ? componentNode.Component : null, fieldNode != null ? fieldNode.Field : null, messageString, componentDelimiter, escapeDelimiter, ref messageIndexStart, ref messageIndexEnd);
                        messageString = GetSubComponentContentAndPosition(subcomponentNode != null ? subcomponentNode.SubComponent : null, componentNode != null ? componentNode.Component : null, messageString, subcomponentDelimiter, escapeDelimiter, ref messageIndexStart, ref messageIndexEnd);

                        // These absolute positions and the captured text are what
                        // HL7ContentEditorPresenter_HL7ContentEditor_DataChanged later uses to
                        // replace the element.
                        contentModel.IndexStart = messageIndexStart;
                        contentModel.IndexEnd = messageIndexEnd;
                        contentModel.ContentTextBefore = messageString;
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.User, ex); // Non-critical exception
            }

            return contentModel;
        }

        /// <summary>
        /// Gets the segment group content and position.
        /// </summary>
        /// <param name="currentNode">The current node.</param>
        /// <param name="messageObject">The message object.</param>
        /// <param name="content">The content.</param>
        /// <param name="indexStart">The index start.</param>
        /// <param name="indexEnd">The index end.</param>
        /// <returns></returns>
        private string GetSegmentGroupContentAndPosition(BaseNode currentNode, Message messageObject, string content, ref int indexStart, ref int indexEnd)
        {
            // With a null node or no segments in the group, the input text and both indexes come
            // back unchanged.
            var contentString = content;

            if (currentNode != null)
            {
                List<Segment> segmentObjects = HL7MessageTreeModel.GetSegmentObjectInGroup(currentNode);
            
                if (segmentObjects != null && segmentObjects.Count > 0)
                {
                    var segmentGroupContentString = string.Empty;
                    var fullGroupStartIndex = indexStart;
                    var fullGroupEndIndex = indexEnd;
                    var startIndex = indexStart;
                    var endIndex = indexEnd;

                    for (var i = 0; i < segmentObjects.Count; i++)
                    {
                        // Each segment is searched in the full message text from the same base,
                        // not from the previous segment's end.
                        startIndex = indexStart;
                        endIndex = indexEnd;
                        segmentGroupContentString += GetSegmentContentAndPosition(segmentObjects[i], messageObject, content, ref startIndex, ref endIndex);
                        // The group's start comes from its first segment and its end from its
                        // last. Example: base 100, first segment at 0..30 and last at 60..90 give
                        // a range of 100..190.
                        fullGroupStartIndex = (i == 0) ? startIndex : fullGroupStartIndex;
                        fullGroupEndIndex = (i == segmentObjects.Count - 1) ? endIndex : fullGroupEndIndex;
                    }

                    indexStart = fullGroupStartIndex;
                    indexEnd = fullGroupEndIndex;
                    // The returned text is the found segment texts joined directly, in group
                    // order.
                    contentString = segmentGroupContentString;
                }
            }

            return contentString;
        }

        /// <summary>
        /// Gets the content and position of a segment.
        /// </summary>
        /// <param name="segmentObject">The segment object.</param>
        /// <param name="messageObject">The message object.</param>
        /// <param name="content">The content.</param>
        /// <param name="indexStart">The index start.</param>
        /// <param name="indexEnd">The index end.</param>
        /// <returns></returns>
        private string GetSegmentContentAndPosition(Segment segmentObject, Message messageObject, string content, ref int indexStart, ref int indexEnd)
        {
            // A null segment leaves the text and indexes as they were, so this level is skipped.
            var contentString = content;

            if (segmentObject != null)
            {
                int segmentIndexStart, segmentIndexEnd;
                var index = 0;
                if (messageObject != null && messageObject.Segments != null && messageObject.Segments.Count > 0)
                {
                    // The segment's position in the message's list picks which occurrence to find,
                    // such as the second of two segments with the same id.
                    index = messageObject.Segments.IndexOf(segmentObject);
                }
                contentString = HL7MessageReader.FindSegmentInString(segmentObject, content, index, messageObject.FieldDelimiter, messageObject.EscapeDelimiter, out segmentIndexStart, out segmentIndexEnd);
                // indexEnd is computed first because it needs indexStart before indexStart is
                // moved. Example: indexStart 100 with relative 20..45 gives 120..145.
                indexEnd = indexStart + segmentIndexEnd;
                indexStart = indexStart + segmentIndexStart;
            }

            return contentString;
        }

        /// <summary>
        /// Gets the content and position of a field.
        /// </summary>
        /// <param name="fieldObject">The field object.</param>
        /// <param name="segmentObject">The segment object.</param>
        /// <param name="content">The content.</param>
        /// <param name="fieldDelimiter"></param>
        /// <param name="repeatDelimiter"></param>
        /// <param name="escapeDelimiter"></param>
        /// <param name="indexStart">The index start.</param>
        /// <param name="indexEnd">The index end.</param>
        /// <returns></returns>
        private string GetFieldContentAndPosition(Field fieldObject, Segment segmentObject, string content, string fieldDelimiter, string repeatDelimiter, string escapeDelimiter, ref int indexStart, ref int indexEnd)
        {
            // A null field leaves the text and indexes as they were.
            var contentString = content;

            if (fieldObject != null)
            {
                int fieldIndexStart, fieldIndexEnd;
                var index = 0;
                if (segmentObject != null && segmentObject.Fields != null && segmentObject.Fields.Count > 0)
                {
                    // The field's position within its segment selects which field is located in
                    // the segment text.
                    index = segmentObject.Fields.IndexOf(fieldObject);
                }
                // The repetition and escape delimiters are passed too, so the search can take
                // repeats and escaped characters into account.
                contentString = HL7MessageReader.FindFieldInString(fieldObject, content, index, fieldDelimiter, repeatDelimiter, escapeDelimiter, out fieldIndexStart, out fieldIndexEnd);
                // Relative offsets in the segment text become absolute by adding the current
                // indexStart; end first, for the same reason as in the segment step.
                indexEnd = indexStart + fieldIndexEnd;
                indexStart = indexStart + fieldIndexStart;
            }

            return contentString;
        }

        /// <summary>
        /// Gets the content and position of a component.
        /// </summary>
        /// <param name="componentObject">The component object.</param>
        /// <param name="fieldObject">The field object.</param>
        /// <param name="content">The content.</param>
        /// <param name="componentDelimiter">The component delimiter.</param>
        /// <param name="escapeDelimiter">The escape delimiter.</param>
        /// <param name="indexStart">The index start.</param>
        /// <param name="indexEnd">The index end.</param>
        /// <returns></returns>
        private string GetComponentContentAndPosition(Component componentObject, Field fieldObject, string content, string componentDelimiter, string escapeDelimiter, ref int indexStart, ref int indexEnd)
        {
            // A null component leaves the text and indexes as they were.
            var contentString = content;

            if (componentObject != null)
            {
                int componentIndexStart, componentIndexEnd;
                var index = 0;
                if (fieldObject != null && fieldObject.Components != null && fieldObject.Components.Count > 0)
                {
                    // The component's position within its field selects which component is located
                    // in the field text.
                    index = fieldObject.Components.IndexOf(componentObject);
                }
                contentString = HL7MessageReader.FindComponentInString(componentObject, content, index, componentDelimiter, escapeDelimiter, out componentIndexStart, out componentIndexEnd);
                // Relative offsets in the field text are turned into absolute ones by adding the
                // current indexStart.
                indexEnd = indexStart + componentIndexEnd;
                indexStart = indexStart + componentIndexStart;
            }

            return contentString;
        }

        /// <summary>
        /// Gets the content and position of a subcomponent.
        /// </summary>
        /// <param name="subComponentObject">The sub component object.</param>
        /// <param name="componentObject">The component object.</param>
        /// <param name="content">The content.</param>
        /// <param name="subComponentDelimiter">The subcomponent delimiter.</param>
        /// <param name="escapeDelimiter">The escape delimiter.</param>
        /// <param name="indexStart">The index start.</param>
        /// <param name="indexEnd">The index end.</param>
        /// <returns></returns>
        private string GetSubComponentContentAndPosition(SubComponent subComponentObject, Component componentObject, string content, string subComponentDelimiter, string escapeDelimiter, ref int indexStart, ref int indexEnd)
        {
            // A null subcomponent leaves the text and indexes as they were; this is the last
            // narrowing step.
            var contentString = content;

            if (subComponentObject != null)
            {
                int subcomponentIndexStart, subcomponentIndexEnd;
                var index = 0;
                if (componentObject != null && componentObject.SubComponents != null && componentObject.SubComponents.Count > 0)
                {
                    // The subcomponent's position within its component selects which subcomponent
                    // is located in the component text.
                    index = componentObject.SubComponents.IndexOf(subComponentObject);
                }
                contentString = HL7MessageReader.FindSubComponentInString(subComponentObject, content, index, subComponentDelimiter, escapeDelimiter, out subcomponentIndexStart, out subcomponentIndexEnd);
                // Relative offsets in the component text are turned into absolute ones by adding
                // the current indexStart.
                indexEnd = indexStart + subcomponentIndexEnd;
                indexStart = indexStart + subcomponentIndexStart;
            }

            return contentString;
        }

        /// <summary>
        /// Selects the element in tree.
        /// </summary>
        /// <param name="messageSelection">The message selection.</param>
        private void SelectElementInTree(MessageSelectionArgs messageSelection)
        {
            BaseNode beforeNode = null;
            var rootNodes = _view.RootNodes;
            // The specification and the visibility settings are passed to the search so it matches
            // the tree as currently displayed, with empty nodes and certain usage types possibly
            // hidden.
            var specification = DocumentLibraryHL7Util.GetSpecificationDefinition(_view.HL7Message.SpecificationId);
            var showEmptyNode = !_view.HideEmptyElements;
            var usageTypeToHide = _view.HL7Message.UsageTypeToHide;

            beforeNode = HL7MessageTreeModel.FindNodeFromObject(rootNodes, messageSelection, specification, showEmptyNode, usageTypeToHide);

            // When no node matches, the tree selection is left as it was.
            if (beforeNode != null)
            {
                _view.SelectedHL7MessageNode = beforeNode;
            }
        }

        /// <summary>
        /// Managing the Actions Needed for a selected segment node
        /// </summary>
        /// <param name="e">Arguments</param>
        private void ManageSegmentNodeActionsNeeded(NodeSelectionActionsNeededEventArgs e)
        {
            // Nodes of any other type get no menu entry here.
            var node = e.BaseNode as EditorSegmentTreeNode;

            if (node != null)
            {
                // An empty segment can only be inserted and a filled one only edited, so each
                // segment node offers exactly one entry.
                if (node.IsEmpty) // If the node is empty
                {
                    var menuEntryName = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageEditor_MenuEntry_InsertNewSegment");
                    e.Actions.Add(new MenuEntry() { DisplayName = menuEntryName, Value = node, EventHandler = InsertNewSegment });
                }
                else
                {
                    var menuEntryName = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageEditor_MenuEntry_EditSegment");
                    e.Actions.Add(new MenuEntry() { DisplayName = menuEntryName, Value = node, EventHandler = EditElement });
                }
            }
        }

        /// <summary>
        /// Managing the Actions Needed for a selected field node
        /// </summary>
        /// <param name="e">Arguments</param>
        private void ManageFieldNodeActionsNeeded(NodeSelectionActionsNeededEventArgs e)
        {
            // The three cases differ only in their label; all open the content editor through
            // EditElement.
            if (HL7MessageTreeModel.IsFieldNode(e.BaseNode))
            {
                var menuEntryName = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageEditor_MenuEntry_EditField");
                e.Actions.Add(new MenuEntry() { DisplayName = menuEntryName, Value = e.BaseNode, EventHandler = EditElement });
            }
            else if (HL7MessageTreeModel.IsComponentNode(e.BaseNode))
            {
                var menuEntryName = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageEditor_MenuEntry_EditComponent");
                e.Actions.Add(new MenuEntry() { DisplayName = menuEntryName, Value = e.BaseNode, EventHandler = EditElement });
            }
            else if (HL7MessageTreeModel.IsSubComponentNode(e.BaseNode))
            {
                var menuEntryName = ResourceUtil.GetResource(_resourceManager, "lblHL7MessageEditor_MenuEntry_EditSubComponent");
                e.Actions.Add(new MenuEntry() { DisplayName = menuEntryName, Value = e.BaseNode, EventHandler = EditElement });
            }
        }

        /// <summary>
        /// Insert a new segment under a segment node
        /// </summary>
        /// <param name="editorSegmentNode">Editor segment node</param>
        private void InsertNewSegment(EditorSegmentTreeNode editorSegmentNode)
        {
            // Inserting needs a specification, because the segment template is generated from it.
            if (HL7MessageTreeModel.IsSegmentNode(editorSegmentNode) && _view.HL7Message != null && !string.IsNullOrEmpty(_view.HL7Message.SpecificationId))
            {
                EditorMessageTreeNode messageNode;
                HL7MessageTreeModel.FindParent(editorSegmentNode, out messageNode);
                var specificationDefinition = Adapter.Instance.GetSpecificationDefinition(_view.HL7Message.SpecificationId);

                // Only a placeholder node, with a SegmentLink but no Segment object, is filled;
                // nothing happens for a segment already present in the text.
                if (editorSegmentNode.Segment == null && editorSegmentNode.SegmentLink != null && messageNode != null && messageNode.MessageDefinition != null)
                {
                    // The template segment is generated from the link, the message definition and
                    // the context's template settings, then written with the message's own field
                    // delimiter and character encoding.
                    string contentToAdd = HL7MessageWriter.WriteSegment(SpecificationDefinitionUtil.CreateMessageTemplateSegment(editorSegmentNode.SegmentLink, messageNode.MessageDefinition, specificationDefinition, Context.Instance.GenerateMessageTemplateConfiguration), messageNode.Message.FieldDelimiter, messageNode.Message.CharacterEncoding);
                    // The first three characters of the written text are dropped when it is longer
                    // than three; shorter text is inserted whole.
                    contentToAdd = (contentToAdd.Length > 3 ? contentToAdd.Substring(3) : contentToAdd);
                    // InsertNewContent puts whatever text is missing before the node's position in
                    // front of this segment text.
                    InsertNewContent(editorSegmentNode, contentToAdd);
                }
            }
        }

        /// <summary>
        /// Open a editor to edit the selected node element
        /// </summary>
        /// <param name="baseNode">BaseNode</param>
        private void EditElement(BaseEditorNode baseNode)
        {
            // No editor opens when the node yields no content model.
            var contentModel = GetNodeContentModel(baseNode);

            if (contentModel != null)
            {
                // The view returns the child presenter it opened; the handlers attached to it are
                // removed again in HL7ContentEditorPresenter_Closed.
                var presenter = _view.ShowContentEditor(contentModel);
                presenter.HL7ContentEditor_DataChanged += HL7ContentEditorPresenter_HL7ContentEditor_DataChanged;
                presenter.Closed += HL7ContentEditorPresenter_Closed;
            }
        }
    }
    #endregion
}
