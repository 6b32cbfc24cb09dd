/*
 * Sits between the XML message list view and the code that uses it: view events for loading, drag
 * and drop, scrolling, selection and the context menu are passed on as the presenter's own events,
 * and DisplayData hands the view new messages. It also drives the find and replace dialog, using
 * two pieces of shared state: the last element found and a per-session cache of message objects,
 * which is cleared each time the dialog opens. Elements are searched in document order across all
 * displayed messages, message by message. RegisterView must succeed before the other public
 * methods are called, since they use the view without null checks.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML message list control: the messages as trees of elements, with their de-identified or filtered parts highlighted.
    /// </summary>
    public class MessageListControlPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Null until RegisterView succeeds and again after UnregisterView; public methods such as
        /// DisplayData dereference it directly and throw if called outside that window.
        /// </summary>
        private IMessageListControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Cursor for find next: the element selected last, the element Replace acts on, and the
        /// start point of the next search. It is reset to null when nothing matches.
        /// </summary>
        private MessageElement _foundElement;
        /// <summary>
        /// Filled lazily by GetMessageObject and cleared when the dialog opens, so during one
        /// session every search, IndexOf and Contains call works on the same element objects.
        /// </summary>
        private Dictionary<IMessage, Message> _messageObjects = new Dictionary<IMessage, Message>();

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IMessageListControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class may decline the view, so the fields and handlers below are set
                // only when IsViewRegistered reports success.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    // Each subscription here has a matching unsubscription in UnregisterView; a
                    // handler added to one list must be added to the other.
                    _view.LoadMessage_Clicked += View_LoadMessage_Clicked;
                    _view.Messages_DragDrop += View_Messages_DragDrop;
                    _view.Actions_Needed += View_Actions_Needed;
                    _view.Element_SelectionChanged += View_Element_SelectionChanged;
                    _view.Element_ToolTipNeeded += View_Element_ToolTipNeeded;
                    _view.Messages_Scroll += View_Messages_Scroll;
                }
            }
            catch (Exception ex)
            {
                // Registration failures are reported through ManageException as technical errors
                // instead of reaching the caller.
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            // The null check lets UnregisterView run before registration or twice without failing.
            if (_view != null)
            {
                _view.LoadMessage_Clicked -= View_LoadMessage_Clicked;
                _view.Messages_DragDrop -= View_Messages_DragDrop;
                _view.Actions_Needed -= View_Actions_Needed;
                _view.Element_SelectionChanged -= View_Element_SelectionChanged;
                _view.Element_ToolTipNeeded -= View_Element_ToolTipNeeded;
                _view.Messages_Scroll -= View_Messages_Scroll;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when the user asks to load messages.
        /// </summary>
        public event EventHandler<EventArgs> LoadMessage_Clicked;

        /// <summary>
        /// Raised when files are dropped on the list.
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> Messages_DragDrop;

        /// <summary>
        /// Raised when the user scrolls the list.
        /// </summary>
        public event EventHandler<CxScrollEventArgs> Messages_Scroll;

        /// <summary>
        /// Scrolls the list to a position (that of another list scrolled by the user).
        /// </summary>
        public void SetMessagesScrollPosition(CxScrollEventArgs e)
        {
            _view.SetMessagesScrollPosition(e);
        }

        /// <summary>
        /// Shows messages, with their highlighted parts when given.
        /// </summary>
        public void DisplayData(List<IMessage> messages, List<IMessageWithSpecialParts> messagesWithSpecialParts)
        {
            // Replaces the whole list model; messagesWithSpecialParts may be null when nothing is
            // highlighted, as in the single-message overload.
            _view.MessageList = new MessageListModel(messages, messagesWithSpecialParts);
            _view.RefreshDisplayedMessages();
        }

        /// <summary>
        /// Raised when the list needs the actions of its context menu.
        /// </summary>
        public event EventHandler<MessageListActionsNeededEventArgs> Actions_Needed;

        /// <summary>
        /// Raised when the selected elements change.
        /// </summary>
        public event EventHandler<EventArgs> Element_SelectionChanged;

        /// <summary>
        /// Shows the messages again, after their elements were edited.
        /// </summary>
        public void RefreshDisplayedMessages()
        {
            _view.RefreshDisplayedMessages();
        }

        /// <summary>
        /// Shows one message.
        /// </summary>
        public void DisplayData(IMessage message)
        {
            DisplayData(new List<IMessage> { message }, null);
        }

        /// <summary>
        /// Shows messages with their highlighted parts.
        /// </summary>
        public void DisplayData(List<IMessageWithSpecialParts> messagesWithSpecialParts)
        {
            // The message list is taken from the highlighted-parts list in the same order, so both
            // lists line up entry by entry.
            DisplayData(messagesWithSpecialParts.Select(entry => entry.IMessage).ToList(), messagesWithSpecialParts);
        }

        /// <summary>
        /// Returns the identifiers of the expanded nodes.
        /// </summary>
        public Dictionary<string, List<string>> GetExpandedNodes()
        {
            return _view.GetExpandedNodes();
        }

        /// <summary>
        /// Expands the nodes of the given identifiers.
        /// </summary>
        public void ExpandNodes(Dictionary<string, List<string>> nodeToExpandDictionary)
        {
            _view.ExpandNodes(nodeToExpandDictionary);
        }

        /// <summary>
        /// Returns the message elements of the selected nodes.
        /// </summary>
        public List<MessageElement> GetSelectedMessageElements()
        {
            // Nodes whose Tag is not a MessageElement are dropped instead of adding null entries.
            return _view.SelectedNodes.Select(node => node.Tag as MessageElement).Where(element => element != null).ToList();
        }

        /// <summary>
        /// Selects the nodes of the given message elements (matched by XPath) among the loaded nodes.
        /// </summary>
        public void SelectMessageElements(List<MessageElement> messageElements)
        {
            if (messageElements != null)
            {
                // Matching is by XPath string, not by object. An XPath found in several messages
                // selects the node in each message.
                HashSet<string> xPaths = new HashSet<string>(messageElements.Select(element => element.XPath));
                // Only nodes already present in the tree are searched, so elements under
                // never-expanded nodes that were not created stay unselected.
                foreach (BaseNode node in GetLoadedNodes(_view.RootNodes).Where(node => node.Tag is MessageElement && xPaths.Contains(((MessageElement)node.Tag).XPath)))
                {
                    node.Select();
                }
            }
        }

        /// <summary>
        /// Selects the node of an XPath, after expanding the path to it in every message when asked.
        /// </summary>
        public void SelectNodeFromXPath(string xPath, bool expandNode, bool selectNode)
        {
            if (expandNode)
            {
                // One key per root node: the message's file display name, or the node index as
                // text when there is no file. With three messages where the second has no file,
                // the keys are name1, "1" and name3.
                Dictionary<string, List<string>> nodeToExpandDictionary = new Dictionary<string, List<string>>();
                for (int index = 0; index < _view.RootNodes.Count; index++)
                {
                    IMessage message = _view.RootNodes[index].Tag as IMessage;
                    string messageKey = message != null && message.GetMessagePointer() != null && message.GetMessagePointer().OpenSourceEntry != null
                        ? message.GetMessagePointer().OpenSourceEntry.DisplayFullName
                        : index.ToString();
                    nodeToExpandDictionary[messageKey] = new List<string> { xPath };
                }
                // Expanding first creates the nodes along the path, so the selection step below
                // can find the target node.
                _view.ExpandNodes(nodeToExpandDictionary);
            }

            if (selectNode)
            {
                // Takes the first match in tree order, so with the same XPath in several messages
                // the node in the earliest message is chosen.
                BaseNode node = GetLoadedNodes(_view.RootNodes).FirstOrDefault(entry => entry.Tag is MessageElement && ((MessageElement)entry.Tag).XPath == xPath);
                if (node != null)
                {
                    node.Select();
                }
            }
        }

        /// <summary>
        /// Returns the messages shown.
        /// </summary>
        public List<IMessage> GetDisplayedMessages()
        {
            return _view.MessageList != null ? _view.MessageList.DisplayedMessages : new List<IMessage>();
        }

        /// <summary>
        /// Sets the profile the messages are shown with.
        /// </summary>
        public void UpdateSpecificationDefinition(SpecificationDefinitionXml specificationDefinition)
        {
            _view.SpecificationDefinition = specificationDefinition;
        }

        private void View_LoadMessage_Clicked(object sender, EventArgs e)
        {
            LoadMessage_Clicked?.Invoke(this, e);
        }

        private void View_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            Messages_DragDrop?.Invoke(this, e);
        }

        private void View_Element_SelectionChanged(object sender, EventArgs e)
        {
            Element_SelectionChanged?.Invoke(this, e);
        }

        private void View_Messages_Scroll(object sender, CxScrollEventArgs e)
        {
            Messages_Scroll?.Invoke(this, e);
        }

        /// <summary>
        /// The tip of an element: its definition in the profile (description, type, occurrences, default and fixed values),
        /// its message's file, then the type, use and description of each of its attributes.
        /// </summary>
        private void View_Element_ToolTipNeeded(object sender, MessageElementToolTipNeededEventArgs e)
        {
            try
            {
                MessageElement rootElement = e.MessageElement.GetRootElement();
                // The schema is looked up by the root element's name. It is null when no profile
                // is set, and GetDefinition then receives null.
                SpecificationSchema specificationSchema = _view.SpecificationDefinition != null ? _view.SpecificationDefinition.GetSpecificationSchema(rootElement.Name) : null;
                string type, minOccurs, maxOccurs, defaultValue, fixedValue, description;
                e.MessageElement.GetDefinition(specificationSchema, out type, out minOccurs, out maxOccurs, out defaultValue, out fixedValue, out description);
                MessagePointer messagePointer = rootElement is IMessage ? ((IMessage)rootElement).GetMessagePointer() : null;

                List<string> lines = new List<string>();
                AddToolTipLine(lines, "lblMessageEditorControl_MessageElementToolTip_Description", description);
                AddToolTipLine(lines, "lblMessageEditorControl_MessageElementToolTip_Type", type);
                // Min and max are joined as a range: "1" and "5" give "1..5". The line is left out
                // when min is empty, even if max is set.
                AddToolTipLine(lines, "lblMessageEditorControl_MessageElementToolTip_Occurs", string.IsNullOrEmpty(minOccurs) ? null : minOccurs + ".." + maxOccurs);
                AddToolTipLine(lines, "lblMessageEditorControl_MessageElementToolTip_DefaultValue", defaultValue);
                AddToolTipLine(lines, "lblMessageEditorControl_MessageElementToolTip_FixedValue", fixedValue);
                AddToolTipLine(lines, "lblMessageEditorControl_MessageElementToolTip_File", messagePointer != null && messagePointer.OpenSourceEntry != null ? messagePointer.OpenSourceEntry.DisplayFullName : null);

                if (specificationSchema != null)
                {
                    Element element;
                    Item item;
                    e.MessageElement.FindDefinition(specificationSchema, out element, out item);
                    // Attribute details need the schema, so without a profile the tip shows only
                    // the element lines.
                    List<Attribute> attributes = specificationSchema.GetAttributes(element, item);
                    foreach (MessageAttribute messageAttribute in e.MessageElement.Attributes)
                    {
                        // Attributes are matched to the definition by name. Those missing from the
                        // definition are skipped; each found one gets a blank separator line and
                        // an "@name" heading.
                        Attribute attribute = attributes != null ? attributes.FirstOrDefault(entry => entry.Name == messageAttribute.Name) : null;
                        if (attribute != null)
                        {
                            lines.Add(string.Empty);
                            lines.Add("@" + attribute.Name);
                            AddToolTipLine(lines, "lblMessageEditorControl_MessageAttributeToolTip_Type", attribute.Type);
                            AddToolTipLine(lines, "lblMessageEditorControl_MessageAttributeToolTip_Use", attribute.Use.HasValue ? attribute.Use.Value.ToString() : null);
                            AddToolTipLine(lines, "lblMessageEditorControl_MessageAttributeToolTip_Description", attribute.Description);
                        }
                    }
                }
                // Yields an empty string when no line had a value.
                e.ToolTip = string.Join(Environment.NewLine, lines);
            }
            catch (Exception ex)
            {
                // Any failure while building the tip is logged, and the tip is left as it was.
                ErrorUtil.LogError(ex);
            }
        }

        private void AddToolTipLine(List<string> lines, string labelResource, string value)
        {
            // Null or empty values add no line, so a label never appears on its own.
            if (!string.IsNullOrEmpty(value))
            {
                lines.Add(ResourceUtil.GetResource(_resourceManager, labelResource) + " " + value);
            }
        }

        private static IEnumerable<BaseNode> GetLoadedNodes(IEnumerable<BaseNode> nodes)
        {
            // A null sequence is treated as empty. The walk is depth-first, parent before
            // children: root A with children B and C, where B holds D, gives A, B, D, C.
            foreach (BaseNode node in nodes ?? Enumerable.Empty<BaseNode>())
            {
                yield return node;
                foreach (BaseNode childNode in GetLoadedNodes(node.Nodes.OfType<BaseNode>()))
                {
                    yield return childNode;
                }
            }
        }

        private void View_Actions_Needed(object sender, MessageListActionsNeededEventArgs e)
        {
            // The find and replace entry is offered only when the view allows replacing. The same
            // list is then passed to outside subscribers so they can add their own entries.
            if (_view.ReplaceEnabled)
            {
                e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageListControl_FindReplace"), ShortcutKeys = Keys.Control | Keys.H, Enabled = true, EventHandler = FindReplace_Clicked });
            }

            Actions_Needed?.Invoke(this, e);
        }

        /// <summary>
        /// Opens the find/replace dialog on the messages displayed (Find and Replace of the program's menu).
        /// </summary>
        public void ShowFindReplace()
        {
            // Passes null because FindReplace_Clicked does not read its argument.
            FindReplace_Clicked(null);
        }

        private void FindReplace_Clicked(MenuEntryEventArgs e)
        {
            // Clearing the cache makes the new session read the messages again. The handlers are
            // attached to the presenter the view returns for this dialog.
            _messageObjects.Clear();
            MessageFindReplacePresenter presenter = _view.ShowMessageFindReplace(new MessageFindReplaceModel());
            presenter.FindNext_Clicked += FindReplace_FindNext_Clicked;
            presenter.Replace_Clicked += FindReplace_Replace_Clicked;
            presenter.ReplaceAll_Clicked += FindReplace_ReplaceAll_Clicked;
        }

        /// <summary>
        /// Selects the element after the one found last whose value holds the text to find.
        /// </summary>
        private void FindReplace_FindNext_Clicked(object sender, ObjectEventArgs e)
        {
            List<MessageElement> matchingElements = GetMatchingElements((MessageFindReplaceModel)e.Object);

            if (matchingElements.Count == 0)
            {
                _foundElement = null;
                _view.ShowInformation(new InformationMessage(ResourceUtil.GetResource(_resourceManager, "ttlMessageFindReplace_NoMoreResults"), ResourceUtil.GetResource(_resourceManager, "lblMessageFindReplace_NoMoreResults")));
                return;
            }

            // Every element of every displayed message in document order. On the first search
            // _foundElement is null, IndexOf gives -1, and the first match overall is taken. With
            // matches at positions 2, 5 and 9 and the last match at 5, the next is 9; from 9
            // nothing lies further on, so the search wraps to 2.
            List<MessageElement> allElements = GetDisplayedMessages().Select(GetMessageObject).SelectMany(GetElements).ToList();
            int foundIndex = allElements.IndexOf(_foundElement);
            _foundElement = matchingElements.FirstOrDefault(element => allElements.IndexOf(element) > foundIndex) ?? matchingElements[0];
            // The message holding the match limits the node search below, because the same XPath
            // may also exist in other messages, all of which SelectNodeFromXPath expands.
            int messageIndex = GetDisplayedMessages().FindIndex(message => GetElements(GetMessageObject(message)).Contains(_foundElement));
            SelectNodeFromXPath(_foundElement.XPath, true, false);
            // Skip and Take(1) keep only that message's root node and its descendants.
            BaseNode node = GetLoadedNodes(_view.RootNodes.Skip(messageIndex).Take(1)).FirstOrDefault(entry => entry.Tag is MessageElement && ((MessageElement)entry.Tag).XPath == _foundElement.XPath);
            if (node != null)
            {
                node.Select();
            }
        }

        /// <summary>
        /// Replaces the text in the element found, then finds the next one.
        /// </summary>
        private void FindReplace_Replace_Clicked(object sender, ObjectEventArgs e)
        {
            MessageFindReplaceModel model = (MessageFindReplaceModel)e.Object;

            // Replaces only when the element found still matches the current text and case
            // settings, since the user may have changed them since the last search; either way the
            // search then moves on.
            if (_foundElement != null && GetMatchingElements(model).Contains(_foundElement))
            {
                // Every occurrence inside the value is replaced, not just the first.
                _foundElement.Value = ReplaceText(_foundElement.Value, model);
                _view.RefreshDisplayedMessages();
            }

            FindReplace_FindNext_Clicked(sender, e);
        }

        /// <summary>
        /// Replaces the text in every element of the messages.
        /// </summary>
        private void FindReplace_ReplaceAll_Clicked(object sender, ObjectEventArgs e)
        {
            MessageFindReplaceModel model = (MessageFindReplaceModel)e.Object;

            // The matches are collected into a list before the loop, so changing values inside it
            // does not affect which elements are visited.
            foreach (MessageElement element in GetMatchingElements(model))
            {
                element.Value = ReplaceText(element.Value, model);
            }

            _view.RefreshDisplayedMessages();
        }

        private List<MessageElement> GetMatchingElements(MessageFindReplaceModel model)
        {
            // MatchCase chooses between ordinal and ordinal case-insensitive comparison. An empty
            // or null Find text matches nothing, so find next shows the no-more-results message
            // and Replace All changes nothing.
            StringComparison comparison = model.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

            // Elements with a null value are skipped, so they are never found or replaced.
            return string.IsNullOrEmpty(model.Find)
                ? new List<MessageElement>()
                : GetDisplayedMessages().Select(GetMessageObject).SelectMany(GetElements)
                    .Where(element => element.Value != null && element.Value.IndexOf(model.Find, comparison) >= 0).ToList();
        }

        /// <summary>
        /// The message read from a message shown, read once per find/replace (a message pointer reads its file anew on each call).
        /// </summary>
        private Message GetMessageObject(IMessage message)
        {
            Message messageObject;
            if (!_messageObjects.TryGetValue(message, out messageObject))
            {
                // Read from the message only on the first request in a session; later requests get
                // the cached object.
                messageObject = message.GetMessageObject();
                _messageObjects[message] = messageObject;
            }
            return messageObject;
        }

        private static string ReplaceText(string value, MessageFindReplaceModel model)
        {
            // The find text is escaped so it matches literally, and "$" is doubled so the
            // replacement is inserted as typed. For example, Find "a.b" with Replace "$1" turns
            // "xa.by" into "x$1y". A null replacement deletes the matches.
            return Regex.Replace(value, Regex.Escape(model.Find), (model.Replace ?? string.Empty).Replace("$", "$$"), model.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
        }

        private static IEnumerable<MessageElement> GetElements(MessageElement element)
        {
            // Pre-order: the element itself, then all its descendants, each before its own
            // children.
            yield return element;
            foreach (MessageElement childElement in element.Elements.SelectMany(GetElements))
            {
                yield return childElement;
            }
        }
        #endregion
    }
}
