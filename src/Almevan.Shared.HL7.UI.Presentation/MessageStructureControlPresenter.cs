/*
 * Presents a tree of HL7 message structure and keeps its state in step with the view. RegisterView
 * subscribes to the view's events and creates a MessageStructureModel whose two hide flags are
 * read from the application settings; later changes to those flags are written back and saved. The
 * public update methods push message lists, single replaced messages and specification data into
 * the model, then refresh the view. Tree events are raised again with this presenter as sender.
 * Actions_Needed first turns the clicked node into a MessageSelectionArgs through the static
 * GetMessageSelectionFromBaseNode, which also looks up table metadata and a table entry. The
 * update and selection methods use _view directly, so they need a successful RegisterView first.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Resources;

    using Almevan.Shared.HL7.Message;
    using Message = Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.Table;
    using Almevan.Shared.UI.Presentation;

    public class MessageStructureControlPresenter : PresenterBase
    {
        private IMessageStructureControlView _view;

        private ResourceManager _resourceManager;

        public event EventHandler<EventArgs> Closed;

        public event EventHandler<CxTreeViewEventArgs> Element_SelectionChanged;

        public event EventHandler<CxTreeViewEventArgs> Element_DoubleClicked;

        public event EventHandler<MessageSelectionActionsNeededEventArgs> Actions_Needed;

        public void RegisterView(IMessageStructureControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Subscriptions happen only when the base class reports the view as registered;
                // otherwise _view stays null and UnregisterView does nothing.
                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                    this._view.ParentForm_Closed += this.View_ParentForm_Closed;
                    this._view.Element_SelectionChanged += this.View_Element_SelectionChanged;
                    this._view.Element_DoubleClicked += this.View_Element_DoubleClicked;
                    this._view.Actions_Needed += this.View_Actions_Needed;
                    this._view.MessageStructure_PropertyChanged += this.MessageStructure_PropertyChanged;
                    // Both hide flags start from the persisted settings, so the tree opens with
                    // the user's last saved choices.
                    this._view.MessageStructure = new MessageStructureModel()
                    {
                        HideMissingElements = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.MessageEditorHideMissingElements),
                        HideContent = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.MessageEditorHideContent)
                    };
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Detaches the five handlers added in RegisterView; exceptions are swallowed so teardown
        /// cannot fail.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.ParentForm_Closed -= this.View_ParentForm_Closed;
                    this._view.Element_SelectionChanged -= this.View_Element_SelectionChanged;
                    this._view.Element_DoubleClicked -= this.View_Element_DoubleClicked;
                    this._view.Actions_Needed -= this.View_Actions_Needed;
                    this._view.MessageStructure_PropertyChanged -= this.MessageStructure_PropertyChanged;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the whole message list and refreshes the full structure.
        /// </summary>
        public void UpdateMessages(List<Message.Message> messages)
        {
            try
            {
                this._view.MessageStructure.Messages = messages;
                this._view.RefreshMessageStructure(true);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        public void UpdateSelection(MessageSelectionArgs messageSelection)
        {
            try
            {
                // The update is skipped when the selection or list is null or the index is out of
                // range. For example, index 3 with three messages is ignored.
                if (messageSelection != null && this._view.MessageStructure.Messages != null && messageSelection.MessageIndex >= 0 && messageSelection.MessageIndex < this._view.MessageStructure.Messages.Count)
                {
                    // Replaces one message in the list and refreshes only that message's node, not
                    // the whole tree.
                    this._view.MessageStructure.Messages[messageSelection.MessageIndex] = messageSelection.Message;
                    this._view.RefreshMessageNode(messageSelection.Message, messageSelection.MessageIndex);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        public void UpdateSpecificationDefinition(LibraryDocument specificationDocument, SpecificationDefinition specificationDefinition)
        {
            try
            {
                // Both specification values are set before a single refresh, so the tree is
                // rebuilt once with matching document and definition.
                this._view.MessageStructure.SpecificationDocument = specificationDocument;
                this._view.MessageStructure.SpecificationDefinition = specificationDefinition;
                this._view.RefreshMessageStructure(true);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        /// <summary>
        /// Has no try/catch. When no node matches the selection, nothing is selected.
        /// </summary>
        public void SelectElement(MessageSelectionArgs messageSelection)
        {
            if (messageSelection != null)
            {
                BaseEditorNode nodeToSelect = this.FindNodeFromObject(messageSelection);
                if (nodeToSelect != null)
                {
                    nodeToSelect.Select();
                }
            }
        }

        /// <summary>
        /// FindParent returns the ancestor node at each level: message, segment, field, component
        /// and subcomponent. Levels that do not apply come back null, so their objects stay null
        /// and their indexes default to -1. The position string is the node's Name for a
        /// BaseEditorNode, otherwise an empty string.
        /// </summary>
        public static MessageSelectionArgs GetMessageSelectionFromBaseNode<T>(BaseNode baseNode, List<T> messageBatch, LibraryDocument specificationDocument) where T : IMessage
        {
            HL7MessageTreeModel.FindParent(baseNode, out EditorMessageTreeNode msgTreeNode, out EditorSegmentTreeNode segTreeNode, out EditorFieldTreeNode fieldTreeNode, out EditorComponentTreeNode cmpTreeNode, out EditorSubComponentTreeNode subTreeNode);

            SpecificationDefinition specificationDefinition = msgTreeNode?.SpecificationDefinition;
            Message.Message message = msgTreeNode?.Message;

            // The segment-group first and last indexes are filled only when baseNode is itself a
            // segment group node; otherwise both are -1.
            MessageSelectionArgs messageSelection = new MessageSelectionArgs(HL7Util.GetHL7FieldFromPosition(baseNode is BaseEditorNode ? ((BaseEditorNode)baseNode).Name : string.Empty))
            {
                MessageIndex = MessageEditorControlPresenter.FindMessageIndexInBatch(message, messageBatch), // Specific case: The element selection could belong to another message than the one selected in the message cbx
                Message = message,
                MessageDefinition = msgTreeNode?.MessageDefinition,
                SegmentGroupFirstSegmentIndex = HL7MessageTreeModel.IsSegmentGroupNode(baseNode) ? ((EditorSegmentGroupTreeNode)baseNode).GetFirstSegmentIndex() : -1,
                SegmentGroupLastSegmentIndex = HL7MessageTreeModel.IsSegmentGroupNode(baseNode) ? ((EditorSegmentGroupTreeNode)baseNode).GetLastSegmentIndex() : -1,
                SegmentIndex = segTreeNode?.SegmentIndex ?? -1,
                SegmentObject = segTreeNode?.Segment,
                SegmentDefinition = segTreeNode?.SegmentDefinition,
                SegmentLink = segTreeNode?.SegmentLink,
                FieldIndex = fieldTreeNode?.FieldIndex ?? -1,
                FieldObject = fieldTreeNode?.Field,
                FieldDefinition = fieldTreeNode?.FieldDefinition,
                FieldLink = fieldTreeNode?.FieldLink,
                ComponentObject = cmpTreeNode?.Component,
                ComponentDefinition = cmpTreeNode?.FieldDefinition,
                ComponentLink = cmpTreeNode?.FieldLink,
                SubComponentObject = subTreeNode?.SubComponent,
                SubComponentDefinition = subTreeNode?.FieldDefinition,
                SubComponentLink = subTreeNode?.FieldLink,
                Content = GetContentFromBaseNode(baseNode),
                SpecificationDocument = specificationDocument,
                SpecificationDefinition = specificationDefinition
            };

            // The table lookup runs only when the message node has a specification definition.
            if (specificationDefinition != null)
            {
                // Look for table found
                FieldLink fieldLinkToSearch = messageSelection.SubComponentLink ?? messageSelection.ComponentLink ?? messageSelection.FieldLink;

                if (fieldLinkToSearch != null)
                {
                    // A null result at any step leaves the later table properties null.
                    messageSelection.TableMetadata = specificationDefinition.GetTableMetadataById(fieldLinkToSearch.Table);
                    messageSelection.Table = messageSelection.TableMetadata?.Table;
                    var tableEntries = messageSelection.Table?.GetTableEntry(messageSelection.Content);
                    // The node's content is used as the lookup key, and when several entries
                    // match, the first is kept.
                    messageSelection.TableEntry = tableEntries?.FirstOrDefault();
                }
            }

            return messageSelection;
        }

        private void View_ParentForm_Closed(object sender, EventArgs e)
        {
            // The view's sender is dropped and the presenter is raised as sender.
            this.OnClosed(e);
        }

        private void View_Element_SelectionChanged(object sender, CxTreeViewEventArgs e)
        {
            try
            {
                this.OnElement_SelectionChanged(e);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Element_DoubleClicked(object sender, CxTreeViewEventArgs e)
        {
            try
            {
                this.OnElement_DoubleClicked(e);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_Actions_Needed(object sender, NodeSelectionActionsNeededEventArgs e)
        {
            try
            {
                // Builds the selection from the current message list and specification document,
                // so the result reflects the model at the time of the event.
                MessageSelectionArgs messageSelection = GetMessageSelectionFromBaseNode(e.BaseNode, this._view.MessageStructure.Messages, this._view.MessageStructure.SpecificationDocument);
                // The original node event is wrapped together with the selection for subscribers.
                this.OnActions_Needed(new MessageSelectionActionsNeededEventArgs(messageSelection, e));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void MessageStructure_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only these two property names are persisted, and each change is saved at once.
                // Other property changes are ignored here.
                if (e.PropertyName == "HideMissingElements")
                {
                    ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.MessageEditorHideMissingElements, this._view.MessageStructure.HideMissingElements);
                    ApplicationContext.Instance.SaveAppSettings();
                }
                else if (e.PropertyName == "HideContent")
                {
                    ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.MessageEditorHideContent, this._view.MessageStructure.HideContent);
                    ApplicationContext.Instance.SaveAppSettings();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Blocking, ex);
            }
        }

        protected void OnClosed(EventArgs e)
        {
            this.Closed?.Invoke(this, e);
        }

        protected void OnElement_SelectionChanged(CxTreeViewEventArgs e)
        {
            this.Element_SelectionChanged?.Invoke(this, e);
        }

        protected void OnElement_DoubleClicked(CxTreeViewEventArgs e)
        {
            this.Element_DoubleClicked?.Invoke(this, e);
        }

        protected void OnActions_Needed(MessageSelectionActionsNeededEventArgs e)
        {
            this.Actions_Needed?.Invoke(this, e);
        }

        private BaseEditorNode FindNodeFromObject(MessageSelectionArgs messageSelection)
        {
            // Searches the current root nodes, passing the negated HideMissingElements flag and
            // UsageTypeToHide along with the specification definition.
            return HL7MessageTreeModel.FindNodeFromObject(this._view.RootNodes, messageSelection, this._view.MessageStructure.SpecificationDefinition, !this._view.MessageStructure.HideMissingElements, this._view.MessageStructure.UsageTypeToHide);
        }

        /// <summary>
        /// Returns the value of the most specific node type whose object is set: subcomponent, then
        /// component, field and segment. Any other node, or one whose object is null, gives an
        /// empty string, which is then used as the table lookup key.
        /// </summary>
        private static string GetContentFromBaseNode(BaseNode baseNode)
        {
            if (HL7MessageTreeModel.IsSubComponentNode(baseNode) && ((EditorSubComponentTreeNode)baseNode).SubComponent != null)
            {
                return ((EditorSubComponentTreeNode)baseNode).SubComponent.Value;
            }
            else if (HL7MessageTreeModel.IsComponentNode(baseNode) && ((EditorComponentTreeNode)baseNode).Component != null)
            {
                return ((EditorComponentTreeNode)baseNode).Component.Value;
            }
            else if (HL7MessageTreeModel.IsFieldNode(baseNode) && ((EditorFieldTreeNode)baseNode).Field != null)
            {
                return ((EditorFieldTreeNode)baseNode).Field.Value;
            }
            else if (HL7MessageTreeModel.IsSegmentNode(baseNode) && ((EditorSegmentTreeNode)baseNode).Segment != null)
            {
                return ((EditorSegmentTreeNode)baseNode).Segment.Value;
            }

            return string.Empty;
        }
    }
}
