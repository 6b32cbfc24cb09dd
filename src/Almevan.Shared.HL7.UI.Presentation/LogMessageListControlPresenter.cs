/*
 * Shows a log's HL7 messages as editable text in a view, one page of up to PAGE_SIZE messages at a
 * time or all of them at once, and maps between positions in that text and message elements
 * (segment, field, component, subcomponent). WritePage and the show-all handler build the text
 * from writer parts and record where each message starts. GetMessageSelection turns a cursor
 * position into an element using those starts and the message's delimiters, and TryGetRange does
 * the reverse so an element can be selected or underlined. The start positions, the recorded text
 * length and the view's current page are the state every lookup shares, so the starts are rebuilt
 * whenever the text is rewritten and shifted when the user edits it. View events are handled here
 * and passed on through this class's own events with the element under the cursor attached, while
 * find/replace and split saving work over the same text and list; RegisterView must come before
 * any display, since those paths read the view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using Almevan.ServerAdapter;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the message list: writes the messages of a log page by page in the raw HL7 text, finds the
    /// message element under the cursor, and forwards the actions of the text to the screen that owns the list.
    /// </summary>
    public class LogMessageListControlPresenter : PresenterBase
    {
        #region Constants

        /// <summary>
        /// Number of messages written on a page of the list.
        /// </summary>
        public const int PAGE_SIZE = 100;

        #endregion

        #region Members

        /// <summary>
        /// Set only when base registration succeeded; the display, lookup and find methods read it
        /// directly.
        /// </summary>
        private ILogMessageListControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// List currently shown, replaced by each DisplayData call; null means nothing is loaded,
        /// and every lookup then returns no element.
        /// </summary>
        private LogMessageListModel _data;

        /// <summary>
        /// Start position, in the displayed text, of each message of the page.
        /// </summary>
        private List<int> _messageStartPositions = new List<int>();

        /// <summary>
        /// Length of the displayed text the start positions were last set for.
        /// </summary>
        private int _displayedTextLength;

        /// <summary>
        /// The find/replace dialog's presenter, told the number of occurrences (its events are raised by its view).
        /// </summary>
        private HL7FindReplacePresenter _findReplacePresenter;

        #endregion

        #region Events

        /// <summary>
        /// Raised for each actions request from the view, even when the cursor is outside any
        /// message, in which case the selection in the arguments is null.
        /// </summary>
        public event EventHandler<MessageSelectionActionsNeededEventArgs> Actions_Needed;

        public event EventHandler<MessageSelectionActionsNeededEventArgs> MessageDefinition_Actions_Needed;

        public event EventHandler<PasteContentOnMessageEventArgs> Content_Pasted;

        public event EventHandler<LibraryDragDropEventArgs> Messages_DragDrop;

        public event EventHandler<EventArgs> LoadMessage_Clicked;

        public event EventHandler<LogMessageListSelectionEventArgs> SelectionChanged;

        /// <summary>
        /// Carries the element at the edit point, its Message rebuilt from the edited text of that
        /// message.
        /// </summary>
        public event EventHandler<LogMessageListSelectionEventArgs> Text_Changed;

        public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;

        /// <summary>
        /// Carries the List of Message objects just written, the page or the whole list after
        /// show-all.
        /// </summary>
        public event EventHandler<ObjectEventArgs> DisplayedMessages_Changed;

        /// <summary>
        /// Raised only while the view reports a search in progress, after SelectionChanged.
        /// </summary>
        public event EventHandler<ObjectEventArgs> FindNext_SelectionChanged;

        /// <summary>
        /// Raised once the files are written and, when asked, imported into the library; not raised
        /// when saving throws.
        /// </summary>
        public event EventHandler<EventArgs> SaveResult_Done;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the page displayed.
        /// </summary>
        public int CurrentPage
        {
            // Without a registered view the page reads as 1 and a set is dropped, so callers need
            // no null checks.
            get { return _view != null ? _view.CurrentPage : 1; }
            set
            {
                if (_view != null)
                {
                    _view.CurrentPage = value;
                }
            }
        }

        /// <summary>
        /// Gets the number of pages.
        /// </summary>
        public int TotalPage
        {
            // Falls back to a single page when no view is registered.
            get { return _view != null ? _view.TotalPage : 1; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether all the messages can be shown on one page.
        /// </summary>
        public bool ShowAllEnabled
        {
            // Reads as false without a view.
            get { return _view != null && _view.ShowAllEnabled; }
            set
            {
                if (_view != null)
                {
                    _view.ShowAllEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets the messages displayed (null when none are loaded in memory).
        /// </summary>
        public List<Message.Message> Messages
        {
            // Reads through to the model, so it reflects whatever list DisplayData last received.
            get { return _data != null ? _data.Messages : null; }
        }

        #endregion

        #region Methods

        public void RegisterView(ILogMessageListControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // The base may refuse the registration; the view is stored and its events wired
                // only when it took.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.ShowAll_Clicked += View_ShowAll_Clicked;
                    _view.PagePosition_SelectionChanged += View_PagePosition_SelectionChanged;
                    _view.FirstPage_Clicked += View_FirstPage_Clicked;
                    _view.PreviousPage_Clicked += View_PreviousPage_Clicked;
                    _view.NextPage_Clicked += View_NextPage_Clicked;
                    _view.LastPage_Clicked += View_LastPage_Clicked;
                    _view.Actions_Needed += View_Actions_Needed;
                    _view.Text_Changed += View_Text_Changed;
                    _view.Content_Pasted += View_Content_Pasted;
                    _view.Messages_DragDrop += View_Messages_DragDrop;
                    _view.SelectionChanged += View_SelectionChanged;
                    _view.LoadMessage_Clicked += View_LoadMessage_Clicked;
                    _view.ToolTip_Needed += View_ToolTip_Needed;
                    _view.NoMessageLoadedText = ResourceUtil.GetResource(_resourceManager, "msgLogMessageListControl_NoMessageLoaded");
                    // Starts the pager at page 1 of 1 so it is valid before any data arrives.
                    _view.TotalPage = 1;
                    _view.CurrentPage = 1;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Displays the first page of a list of messages.
        /// </summary>
        /// <param name="data">Messages to display.</param>
        public void DisplayData(LogMessageListModel data)
        {
            DisplayData(data, 1);
        }

        /// <summary>
        /// Displays a page of a list of messages.
        /// </summary>
        /// <param name="data">Messages to display.</param>
        /// <param name="page">Page to display (from 1).</param>
        public void DisplayData(LogMessageListModel data, int page)
        {
            try
            {
                _data = data;
                // A null model counts as zero messages, giving one empty page.
                int messageCount = data != null ? data.MessageCount : 0;
                // Ceiling division with a floor of one page: 250 messages give (250 + 99) / 100 =
                // 3 pages, 100 give 1, and 0 give 1 rather than 0.
                _view.TotalPage = Math.Max(1, (messageCount + PAGE_SIZE - 1) / PAGE_SIZE);
                // Show-all is only offered when the list does not fit on one page, so 100 messages
                // leave it off and 101 turn it on.
                _view.ShowAllEnabled = messageCount > PAGE_SIZE;
                // Clamps the requested page into 1..TotalPage, so asking for page 5 of 3 writes
                // page 3 and page 0 writes page 1.
                WritePage(Math.Min(Math.Max(1, page), _view.TotalPage));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Gets the number of messages of a page.
        /// </summary>
        /// <returns>Page size.</returns>
        public int GetPageSize()
        {
            return PAGE_SIZE;
        }

        /// <summary>
        /// Gets the text displayed.
        /// </summary>
        /// <returns>Displayed messages.</returns>
        public string GetDisplayedText()
        {
            // Empty rather than null when no view is registered.
            return _view != null ? _view.Messages : string.Empty;
        }

        /// <summary>
        /// Changes the specification the displayed messages are read with.
        /// </summary>
        /// <param name="specificationDocument">Library document of the specification.</param>
        /// <param name="specificationDefinition">Specification.</param>
        public void UpdateSpecificationDefinition(LibraryDocument specificationDocument, SpecificationDefinition specificationDefinition)
        {
            // Only the model changes; the text is not rewritten, but menus, tips and table display
            // read the new specification from the model afterwards.
            if (_data != null)
            {
                _data.SpecificationDocument = specificationDocument;
                _data.SpecificationDefinition = specificationDefinition;
            }
        }

        /// <summary>
        /// Underlines the element of an error in the displayed messages.
        /// </summary>
        /// <param name="messageSelection">Element of the error.</param>
        /// <param name="scrollToElement">True to scroll to the element.</param>
        public void HighlightError(MessageSelectionArgs messageSelection, bool scrollToElement)
        {
            KeyValuePair<int, int> range;
            if (TryGetRange(messageSelection, out range))
            {
                // The underline spans the element's absolute start to end in the displayed text;
                // -1 is passed instead of the start when no scrolling is asked.
                _view.UnderlineText(range.Key, range.Value, scrollToElement ? range.Key : -1);
            }
        }

        /// <summary>
        /// Selects an element in the displayed messages.
        /// </summary>
        /// <param name="messageSelection">Element to select.</param>
        /// <param name="keepOldSelection">True to keep the previous selection.</param>
        /// <param name="scrollToElement">True to scroll to the element.</param>
        public void HighlightSelection(MessageSelectionArgs messageSelection, bool keepOldSelection, bool scrollToElement)
        {
            KeyValuePair<int, int> range;
            if (TryGetRange(messageSelection, out range))
            {
                // Scrolling picks the view overload that takes a scroll position, which does not
                // receive keepOldSelection.
                if (scrollToElement)
                {
                    _view.SelectText(range.Key, range.Value, range.Key);
                }
                else
                {
                    _view.SelectText(range.Key, range.Value, keepOldSelection);
                }
            }
            else if (!keepOldSelection)
            {
                // An element not on the current page still clears the previous selection unless
                // asked to keep it.
                _view.ResetOldSelection();
            }
        }

        /// <summary>
        /// Shows the table of the selected element.
        /// </summary>
        /// <param name="messageSelection">Selected element.</param>
        public void ShowTableDefinition(MessageSelectionArgs messageSelection)
        {
            try
            {
                if (messageSelection != null && _data != null && _data.SpecificationDefinition != null)
                {
                    // The table opens read-only when table values can't be verified, when there is
                    // no library document, or when that document is read-only or locked by someone
                    // else.
                    bool isReadOnly = !_data.CanVerifyDocumentTableValue || _data.SpecificationDocument == null || LibraryDocumentUtil.IsReadOnlyOrLockedByOther(_data.SpecificationDocument);
                    // Marked stand-alone before the table editor model is built over it.
                    _data.SpecificationDefinition.TableLibrary.IsStandAlone = true;
                    TableEditorModel model = new TableEditorModel(_data.SpecificationDefinition.TableLibrary, _data.SpecificationDocument, false, isReadOnly)
                    {
                        CurrentTableMetadata = messageSelection.TableMetadata,
                        CurrentTableEntry = messageSelection.TableEntry
                    };
                    // The editor opens on the table and entry carried by the selection.
                    _view.ShowTableEditor(model);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Saves the messages of the list to the file(s) chosen by the user, split as the user chose.
        /// </summary>
        public void SaveResult()
        {
            try
            {
                // Captured now, so the list saved is the one shown at click time even if
                // DisplayData replaces _data before the user picks the split options.
                LogMessageListModel data = _data;
                var splitResult = new SplittedResultsFileModel
                {
                    DisplayedOptions = new HashSet<SplitResultsOptions> { SplitResultsOptions.NoSplit, SplitResultsOptions.MessageCount, SplitResultsOptions.CustomizedSize }
                };
                // Only these three split options are offered in the dialog.
                SplittedResultsFilePresenter presenter = _view.ShowSaveResult(splitResult);
                EventHandler<SplittedResultsFileEventArgs> selected = null;
                // The handler removes itself on the first selection, so one dialog leads to at
                // most one save; it refers to itself through the variable, hence the null
                // declaration first.
                selected = (sender, e) =>
                {
                    presenter.SplittedResultsFileOptions_Selected -= selected;
                    SaveResult(data, e.SplitResult);
                };
                presenter.SplittedResultsFileOptions_Selected += selected;
            }
            catch (Exception ex)
            {
                // Failures here and in the write are reported as user errors.
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Writes the messages of a list to the result file(s), split as chosen.
        /// </summary>
        private void SaveResult(LogMessageListModel data, SplittedResultsFileModel splitResult)
        {
            try
            {
                // The writer decides from the chosen option, file name, size and message count how
                // entries are spread across files; disposing it at the end of the block closes
                // them.
                using (IFileWriter fileWriter = FileWriterFactory.GetFileWriter(splitResult.SplitResultsOption, splitResult.FileName, splitResult.CustomizedSize, splitResult.MessageCount))
                {
                    // A null list writes nothing, yet the files are still created by the writer
                    // and imported.
                    for (int index = 0; data != null && index < data.MessageCount; index++)
                    {
                        // Each message is written as its full HL7 text, in list order, one entry
                        // per message.
                        fileWriter.WriteEntry(HL7MessageWriter.WriteHL7Message(data.GetMessage(index)));
                    }

                    // Import result files in the library.
                    if (splitResult.FileName.UseLibrary)
                    {
                        foreach (string resultFile in fileWriter.GetResultFiles())
                        {
                            // Each produced file is imported, or replaces the document of the same
                            // file name, into the library folder chosen in the dialog.
                            DocumentLibraryUtil.Instance.ImportOrReplaceDocument(new OpenSaveEntry(new FileInfo(resultFile), new LibraryFileInfo(splitResult.FileName.LibraryFile.LibraryFolder, Path.GetFileName(resultFile))));
                        }
                    }
                }
                // Raised after the writer is disposed, so listeners see closed files.
                OnSaveResult_Done(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Writes a page of the messages in the view.
        /// </summary>
        /// <param name="page">Page to write (from 1).</param>
        private void WritePage(int page)
        {
            // Stops any write still in progress before the text is replaced.
            _view.StopWriting();
            _view.CurrentPage = page;
            // A fresh list, not a clear, so with no data the starts are empty and every lookup
            // returns no element.
            _messageStartPositions = new List<int>();
            var parts = new List<StringPart>();
            var displayedMessages = new List<Message.Message>();

            if (_data != null)
            {
                // Page 3 of 250 messages covers indexes 200 to 249: first = 200, last = min(250,
                // 300) = 250.
                int first = (page - 1) * PAGE_SIZE;
                int last = Math.Min(_data.MessageCount, first + PAGE_SIZE);
                int position = 0;
                for (int index = first; index < last; index++)
                {
                    Message.Message message = _data.GetMessage(index);
                    displayedMessages.Add(message);
                    // Recorded before the message's parts, so entry i is the offset of the page's
                    // i-th message; this holds only while the view's text is exactly these parts
                    // joined in order.
                    _messageStartPositions.Add(position);
                    foreach (var part in HL7MessageWriter.WriteHL7MessageWithSpecialPart(message, null, _data.GetHighlightedElements(index)))
                    {
                        parts.Add(part);
                        // Parts with null text add nothing, matching what they add to the
                        // displayed text.
                        position += part.Text != null ? part.Text.Length : 0;
                    }
                    // Every message is followed by a line break whose length is counted, so the
                    // next start lands after it.
                    parts.Add(new StringPart(Environment.NewLine, StringPartType.NotSpecial));
                    position += Environment.NewLine.Length;
                }
                // Kept so View_Text_Changed can work out by how much an edit changed the text
                // length.
                _displayedTextLength = position;
            }

            _view.DisplayedMessageNumber = displayedMessages.Count;
            _view.MessageParts = parts;
            // The part types to show come from the model; with no data, none are passed, and the
            // view is told the source is empty.
            _view.WriteMessageList(parts, _data != null ? _data.PartTypesToDisplay : new List<StringPartType>(), _data == null || _data.IsEmptySource);
            // Listeners get exactly the messages written, in page order.
            OnDisplayedMessages_Changed(this, new ObjectEventArgs(displayedMessages));
        }

        /// <summary>
        /// Finds the message element at a position of the displayed text.
        /// </summary>
        /// <param name="position">Position in the text.</param>
        /// <returns>Selected element, or null outside the messages.</returns>
        private MessageSelectionArgs GetMessageSelection(int position)
        {
            string text = _view.Messages;
            // A position with no data, no text, no recorded starts or a negative value yields no
            // element.
            if (_data == null || string.IsNullOrEmpty(text) || _messageStartPositions.Count == 0 || position < 0)
            {
                return null;
            }

            // The last message starting at or before the position contains it: with starts 0, 120
            // and 250, position 130 gives page index 1.
            int pageIndex = _messageStartPositions.FindLastIndex(start => start <= position);
            // Converts the page index to an index in the whole list; after show-all the page is 1,
            // so the two are the same.
            int messageIndex = (CurrentPage - 1) * PAGE_SIZE + pageIndex;
            if (pageIndex < 0 || messageIndex >= _data.MessageCount)
            {
                return null;
            }
            Message.Message message = _data.GetMessage(messageIndex);
            int messageStart = _messageStartPositions[pageIndex];
            // The last message runs to the end of the text, including its trailing line break.
            int messageEnd = pageIndex + 1 < _messageStartPositions.Count ? _messageStartPositions[pageIndex + 1] : text.Length;
            string messageText = text.Substring(messageStart, Math.Min(messageEnd, text.Length) - messageStart);

            // A message without its own delimiters is read with the HL7 defaults passed here.
            char fieldDelimiter = GetDelimiter(message != null ? message.FieldDelimiter : null, '|');
            char componentDelimiter = GetDelimiter(message != null ? message.ComponentDelimiter : null, '^');
            char subComponentDelimiter = GetDelimiter(message != null ? message.SubComponentDelimiter : null, '&');
            char repeatDelimiter = GetDelimiter(message != null ? message.RepeatDelimiter : null, '~');

            int offset = position - messageStart;
            // Searches back from the character just before the cursor for a line break; the line
            // starts one character after it, or at 0 when none is found.
            int lineStart = messageText.LastIndexOfAny(new[] { '\r', '\n' }, Math.Max(0, Math.Min(offset, messageText.Length) - 1)) + 1;
            // At the very start of the message nothing precedes the cursor, so the line starts at
            // 0 even if the first character is a line break.
            if (offset == 0)
            {
                lineStart = 0;
            }
            // The line ends at the next '\r' or '\n', or at the end of the message text.
            int lineEnd = messageText.IndexOfAny(new[] { '\r', '\n' }, lineStart);
            string line = messageText.Substring(lineStart, (lineEnd < 0 ? messageText.Length : lineEnd) - lineStart);
            int column = offset - lineStart;
            // The segment is the first three characters of the line, or the whole line when
            // shorter.
            string segment = line.Length >= 3 ? line.Substring(0, 3) : line;

            string beforeCursor = line.Substring(0, Math.Min(column, line.Length));
            // The field number is the count of field delimiters before the cursor, so 0 means the
            // cursor is in the segment name; in "PID|1|12345" with the cursor in 12345 there are
            // 2, giving field 2.
            int field = beforeCursor.Count(c => c == fieldDelimiter);
            // In MSH the first delimiter is itself field 1, so counts shift by one: with the
            // cursor after "MSH|^~\&|" there are 2 delimiters and the field is 3.
            if (segment == "MSH" && field > 0)
            {
                field++;
            }
            // Index just after the last field delimiter before the cursor, which is also the
            // field's start in the line, since beforeCursor is a prefix of it.
            int fieldStart = beforeCursor.LastIndexOf(fieldDelimiter) + 1;
            string inField = beforeCursor.Substring(fieldStart);
            // Only the repetition holding the cursor is used to count components.
            int repetitionStart = inField.LastIndexOf(repeatDelimiter) + 1;
            string inRepetition = inField.Substring(repetitionStart);
            // Components count from 1 within that repetition: before-cursor text "A^B^" gives 2
            // delimiters and component 3.
            int component = field > 0 ? inRepetition.Count(c => c == componentDelimiter) + 1 : 0;
            string inComponent = inRepetition.Substring(inRepetition.LastIndexOf(componentDelimiter) + 1);
            // The subcomponent number is given only when a subcomponent delimiter precedes the
            // cursor within the component: "X&Y" with the cursor in Y gives 2, in X gives 0.
            int subComponent = field > 0 && inComponent.IndexOf(subComponentDelimiter) >= 0 ? inComponent.Count(c => c == subComponentDelimiter) + 1 : 0;

            // The component is reported as 0 unless the field as a whole, up to the next field
            // delimiter, holds a component delimiter.
            var selection = new MessageSelectionArgs(segment, field, field > 0 && ContainsComponent(line, fieldStart, fieldDelimiter, componentDelimiter) ? component : 0, subComponent)
            {
                Message = message,
                MessageIndex = messageIndex,
                MessageStartPosition = messageStart,
                MessageContent = messageText
            };
            return selection;
        }

        /// <summary>
        /// Finds the text range of a message element in the displayed text.
        /// </summary>
        /// <param name="messageSelection">Element.</param>
        /// <param name="range">Start and end positions.</param>
        /// <returns>True if the element is on the displayed page.</returns>
        private bool TryGetRange(MessageSelectionArgs messageSelection, out KeyValuePair<int, int> range)
        {
            range = new KeyValuePair<int, int>();
            string text = _view != null ? _view.Messages : null;
            if (messageSelection == null || _data == null || string.IsNullOrEmpty(text))
            {
                return false;
            }
            // The element's list index is turned back into an index on the page: message 205 on
            // page 3 is page index 5; messages on other pages are not found.
            int pageIndex = messageSelection.MessageIndex - (CurrentPage - 1) * PAGE_SIZE;
            if (pageIndex < 0 || pageIndex >= _messageStartPositions.Count)
            {
                return false;
            }

            // Read with the same delimiter defaults as GetMessageSelection so the two stay
            // inverse.
            Message.Message message = _data.GetMessage(messageSelection.MessageIndex);
            char fieldDelimiter = GetDelimiter(message != null ? message.FieldDelimiter : null, '|');
            char componentDelimiter = GetDelimiter(message != null ? message.ComponentDelimiter : null, '^');
            char subComponentDelimiter = GetDelimiter(message != null ? message.SubComponentDelimiter : null, '&');

            int messageStart = _messageStartPositions[pageIndex];
            int messageEnd = pageIndex + 1 < _messageStartPositions.Count ? _messageStartPositions[pageIndex + 1] : text.Length;
            // Guards against stored starts that lie beyond the current text.
            if (messageStart > text.Length)
            {
                return false;
            }
            string messageText = text.Substring(messageStart, Math.Min(messageEnd, text.Length) - messageStart);
            // Splitting on each of '\r' and '\n' separately turns "\r\n" into an empty piece
            // between two lines; every piece is followed by one separator character, which keeps
            // the offset counting below right.
            string[] lines = messageText.Split(new[] { '\r', '\n' });

            int lineStart = 0;
            int segmentIndex = 0;
            foreach (string line in lines)
            {
                // Matches the first line starting with the segment name, or the line at
                // SegmentIndex when that is set above 0; SegmentIndex is compared with the piece
                // count, empty pieces included.
                if (line.StartsWith(messageSelection.Segment ?? string.Empty) && !string.IsNullOrEmpty(messageSelection.Segment)
                    && (messageSelection.SegmentIndex <= 0 || segmentIndex == messageSelection.SegmentIndex))
                {
                    int start = 0;
                    int end = line.Length;
                    if (messageSelection.Field.HasValue)
                    {
                        // Unlike the other segments, MSH has no delimiter counted as field 1, so
                        // MSH-3 is piece 2 of the line ("MSH", "^~\&", then the third field).
                        int fieldNumber = messageSelection.Segment == "MSH" ? messageSelection.Field.Value - 1 : messageSelection.Field.Value;
                        NarrowTo(line, fieldDelimiter, fieldNumber, ref start, ref end);
                        if (messageSelection.Component.HasValue)
                        {
                            // Component and subcomponent numbers count from 1, while NarrowTo
                            // counts pieces from 0.
                            NarrowTo(line, componentDelimiter, messageSelection.Component.Value - 1, ref start, ref end);
                            if (messageSelection.SubComponent.HasValue)
                            {
                                NarrowTo(line, subComponentDelimiter, messageSelection.SubComponent.Value - 1, ref start, ref end);
                            }
                        }
                    }
                    // Key is the absolute start and Value the end, exclusive, in the displayed
                    // text.
                    range = new KeyValuePair<int, int>(messageStart + lineStart + start, messageStart + lineStart + end);
                    return true;
                }
                // Each piece moves the offset by its length plus the one separator character
                // removed by the split.
                segmentIndex++;
                lineStart += line.Length + 1;
            }
            // No line of the message carries the segment.
            return false;
        }

        /// <summary>
        /// Narrows a range of a line to its n-th part split by a delimiter.
        /// </summary>
        private static void NarrowTo(string line, char delimiter, int index, ref int start, ref int end)
        {
            // Skips index delimiters inside [start, end): on "PID|1|A^B" with index 2 the loop
            // moves past the delimiters at 3 and 5, so the part starts at 6 and runs to 9, giving
            // "A^B".
            int partStart = start;
            for (int i = 0; i < index; i++)
            {
                int next = line.IndexOf(delimiter, partStart, end - partStart);
                if (next < 0)
                {
                    // Fewer delimiters than asked leave an empty range at the end of the current
                    // one rather than failing.
                    start = end;
                    return;
                }
                partStart = next + 1;
            }
            int partEnd = line.IndexOf(delimiter, partStart, end - partStart);
            start = partStart;
            // An index of 0 or below skips the loop and narrows to the first part; the last part
            // runs to the current end.
            end = partEnd < 0 ? end : partEnd;
        }

        /// <summary>
        /// Tells whether the field starting at fieldStart, up to the next field delimiter or the
        /// line end, contains a component delimiter.
        /// </summary>
        private static bool ContainsComponent(string line, int fieldStart, char fieldDelimiter, char componentDelimiter)
        {
            int fieldEnd = line.IndexOf(fieldDelimiter, fieldStart);
            string field = line.Substring(fieldStart, (fieldEnd < 0 ? line.Length : fieldEnd) - fieldStart);
            return field.IndexOf(componentDelimiter) >= 0;
        }

        /// <summary>
        /// Only the first character of the message's delimiter string is used; null or empty gives
        /// the default.
        /// </summary>
        private static char GetDelimiter(string delimiter, char defaultDelimiter)
        {
            return string.IsNullOrEmpty(delimiter) ? defaultDelimiter : delimiter[0];
        }

        #endregion

        #region Find and replace

        /// <summary>
        /// Shows the find/replace dialog over the text of the list.
        /// </summary>
        /// <param name="replaceSelected">True to open the dialog on its replace part.</param>
        public void ShowFindReplace(bool replaceSelected)
        {
            try
            {
                // Segment names and the specification come from the model, or an empty set and
                // null when nothing is loaded.
                var data = new FindInHL7MessageFilterModel(null, _data != null ? _data.SpecificationDefinition : null, _data != null ? _data.SegmentNames : new HashSet<string>());
                // The view's read-only state and the selected text are handed to the dialog; its
                // presenter is kept so counts can be reported back to it.
                HL7FindReplacePresenter presenter = _findReplacePresenter = _view.ShowHL7FindReplace(false, !_view.TextReadOnly, replaceSelected, _view.SelectedText, data);
                if (presenter != null)
                {
                    // Removing before adding keeps the handlers from being attached twice if the
                    // view hands back the same presenter again.
                    presenter.FindNext -= FindReplacePresenter_FindNext;
                    presenter.Replace -= FindReplacePresenter_Replace;
                    presenter.ReplaceAll -= FindReplacePresenter_ReplaceAll;
                    presenter.FindNext += FindReplacePresenter_FindNext;
                    presenter.Replace += FindReplacePresenter_Replace;
                    presenter.ReplaceAll += FindReplacePresenter_ReplaceAll;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Finds the occurrences of the searched text in the displayed text.
        /// </summary>
        private List<System.Text.RegularExpressions.Match> FindMatches(FindReplaceEventArgs e)
        {
            // Searches the text as currently shown, edits included, not the model.
            string text = _view.Messages ?? string.Empty;
            if (e == null || string.IsNullOrEmpty(e.FindWhat))
            {
                return new List<System.Text.RegularExpressions.Match>();
            }
            // Plain text is escaped so it matches literally; case is ignored unless case-sensitive
            // search is asked.
            var regex = new System.Text.RegularExpressions.Regex(e.UseRegex ? e.FindWhat : System.Text.RegularExpressions.Regex.Escape(e.FindWhat),
                e.CaseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Zero-length matches, such as those of "a*", are dropped so every match spans
            // something that can be selected or replaced.
            return regex.Matches(text).Cast<System.Text.RegularExpressions.Match>().Where(match => match.Length > 0).ToList();
        }

        /// <summary>
        /// Selects the next occurrence after the selection (or before it when searching up), going round the text.
        /// </summary>
        private void FindReplacePresenter_FindNext(object sender, FindReplaceEventArgs e)
        {
            try
            {
                var matches = FindMatches(e);
                var presenter = _findReplacePresenter;
                if (presenter != null)
                {
                    // The count is reported before selecting, even when it is zero.
                    presenter.SetOccurrences(matches.Count);
                }
                if (matches.Count == 0)
                {
                    return;
                }
                // With matches at 10, 40 and 70 and the selection at 40 to 45, searching down
                // picks 70; from 70 to 75 nothing starts at or after 75, so it wraps to 10;
                // searching up from 10 wraps to 70.
                System.Text.RegularExpressions.Match next = e.SearchUp
                    ? (matches.LastOrDefault(match => match.Index < _view.SelectionStart) ?? matches.Last())
                    : (matches.FirstOrDefault(match => match.Index >= _view.SelectionEnd) ?? matches.First());
                _view.SelectText(next.Index, next.Index + next.Length, next.Index);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Replaces the selected occurrence, then selects the next one.
        /// </summary>
        private void FindReplacePresenter_Replace(object sender, FindReplaceEventArgs e)
        {
            try
            {
                // Replaces only when the current selection is exactly a match, so the first
                // Replace after opening just finds an occurrence.
                var selected = FindMatches(e).FirstOrDefault(match => match.Index == _view.SelectionStart && match.Index + match.Length == _view.SelectionEnd);
                if (selected != null)
                {
                    // In regex mode the replacement is expanded against the match, so
                    // substitutions such as $1 take that match's groups.
                    _view.ReplaceText(selected.Index, selected.Index + selected.Length, e.UseRegex ? selected.Result(e.ReplaceBy ?? string.Empty) : e.ReplaceBy ?? string.Empty);
                }
                // Finding runs again over the edited text, so the positions it uses reflect the
                // replacement.
                FindReplacePresenter_FindNext(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        /// <summary>
        /// Replaces all the occurrences, from the last one so that the positions of the others stay right.
        /// </summary>
        private void FindReplacePresenter_ReplaceAll(object sender, FindReplaceEventArgs e)
        {
            try
            {
                var matches = FindMatches(e);
                // Replacing the match at 10 with two extra characters would move a match at 40 to
                // 42; going backwards leaves the earlier ones where they were found.
                for (int index = matches.Count - 1; index >= 0; index--)
                {
                    var match = matches[index];
                    _view.ReplaceText(match.Index, match.Index + match.Length, e.UseRegex ? match.Result(e.ReplaceBy ?? string.Empty) : e.ReplaceBy ?? string.Empty);
                }
                var presenter = _findReplacePresenter;
                if (presenter != null)
                {
                    // Reports how many were replaced.
                    presenter.SetOccurrences(matches.Count);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.User, ex);
            }
        }

        #endregion

        #region View events

        /// <summary>
        /// Writes every message as one page, keeping the same start positions and text length as
        /// WritePage; the page is set to 1 so lookups add no page offset.
        /// </summary>
        private void View_ShowAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_data != null)
                {
                    _view.StopWriting();
                    var parts = new List<StringPart>();
                    _messageStartPositions = new List<int>();
                    var displayedMessages = new List<Message.Message>();
                    int position = 0;
                    for (int index = 0; index < _data.MessageCount; index++)
                    {
                        Message.Message message = _data.GetMessage(index);
                        displayedMessages.Add(message);
                        _messageStartPositions.Add(position);
                        foreach (var part in HL7MessageWriter.WriteHL7MessageWithSpecialPart(message, null, _data.GetHighlightedElements(index)))
                        {
                            parts.Add(part);
                            position += part.Text != null ? part.Text.Length : 0;
                        }
                        parts.Add(new StringPart(Environment.NewLine, StringPartType.NotSpecial));
                        position += Environment.NewLine.Length;
                    }
                    _displayedTextLength = position;
                    _view.TotalPage = 1;
                    _view.CurrentPage = 1;
                    // Show-all is turned off once everything is shown; DisplayData turns it back
                    // on for a list over one page.
                    _view.ShowAllEnabled = false;
                    _view.DisplayedMessageNumber = _data.MessageCount;
                    _view.MessageParts = parts;
                    _view.WriteMessageList(parts, _data.PartTypesToDisplay, _data.IsEmptySource);
                    OnDisplayedMessages_Changed(this, new ObjectEventArgs(displayedMessages));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// The view has already changed its page number; this rewrites the text for it.
        /// </summary>
        private void View_PagePosition_SelectionChanged(object sender, EventArgs e)
        {
            GoToPage(_view.CurrentPage);
        }

        private void View_FirstPage_Clicked(object sender, EventArgs e)
        {
            GoToPage(1);
        }

        /// <summary>
        /// On page 1 this asks for page 0, which GoToPage ignores; the same holds for next on the
        /// last page.
        /// </summary>
        private void View_PreviousPage_Clicked(object sender, EventArgs e)
        {
            GoToPage(_view.CurrentPage - 1);
        }

        private void View_NextPage_Clicked(object sender, EventArgs e)
        {
            GoToPage(_view.CurrentPage + 1);
        }

        private void View_LastPage_Clicked(object sender, EventArgs e)
        {
            GoToPage(_view.TotalPage);
        }

        private void GoToPage(int page)
        {
            try
            {
                // Pages outside 1..TotalPage are ignored rather than clamped.
                if (page >= 1 && page <= _view.TotalPage)
                {
                    WritePage(page);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Builds the actions for the element at the start of the text selection and lets the
        /// owning screen add its own.
        /// </summary>
        private void View_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelection = GetMessageSelection(e.StartPosition);
                // The arguments are built and raised even when the cursor is outside every
                // message.
                var args = new MessageSelectionActionsNeededEventArgs(messageSelection, e);
                if (messageSelection != null)
                {
                    // The element carries the selected text along with its position.
                    messageSelection.Content = e.SelectedText;
                    string messageDefinition = ResourceUtil.GetResource(_resourceManager, "lblLogMessageListControl_MenuEntry_MessageDefinition");
                    args.Actions.Add(new MenuEntry { DisplayName = messageDefinition, GroupID = 1, Enabled = true, Value = messageSelection, EventHandler = ShowMessageDefinition });
                    // The profile entry needs a loaded specification and a segment name under the
                    // cursor.
                    if (_data != null && _data.SpecificationDefinition != null && !string.IsNullOrEmpty(messageSelection.Segment))
                    {
                        string showProfileDefinition = ResourceUtil.GetResource(_resourceManager, "lblLogMessageListControl_MenuEntry_ShowProfileDefinition");
                        args.Actions.Add(new MenuEntry { DisplayName = showProfileDefinition, GroupID = 1, Enabled = true, Value = messageSelection, EventHandler = ShowProfileDefinition });
                    }
                }
                OnActions_Needed(this, args);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Passes the element stored in the menu entry on to the owning screen.
        /// </summary>
        private void ShowProfileDefinition(MenuEntryEventArgs e)
        {
            OnShowProfileDefinition_Clicked(this, new LogMessageListSelectionEventArgs(e.MenuEntry.Value as MessageSelectionArgs));
        }

        /// <summary>
        /// Shows the structure of the message under the cursor, its element selected; a right click in the structure
        /// asks the screen that owns the list for the actions of that element.
        /// </summary>
        private void ShowMessageDefinition(MenuEntryEventArgs e)
        {
            var messageSelection = e.MenuEntry.Value as MessageSelectionArgs;
            // Each call opens a new structure presenter; actions asked for inside it are forwarded
            // through MessageDefinition_Actions_Needed.
            MessageStructureControlPresenter presenter = _view.ShowMessageStructure();
            presenter.Actions_Needed += (sender, args) => OnMessageDefinition_Actions_Needed(this, args);
            presenter.UpdateSpecificationDefinition(_data.SpecificationDocument, _data.SpecificationDefinition);
            presenter.UpdateMessages(new List<Message.Message> { messageSelection.Message });
            // The structure holds only this message, at index 0; this changes the selection object
            // held by the menu entry.
            messageSelection.MessageIndex = 0;
            presenter.SelectElement(messageSelection);
        }

        /// <summary>
        /// Gives the element under the mouse (its position, name in the profile and value) as the tip of the text.
        /// </summary>
        private void View_ToolTip_Needed(object sender, ToolTipNeededEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelection = GetMessageSelection(e.CharIndex);
                if (messageSelection != null && messageSelection.Message != null)
                {
                    // The position is made relative to the message and passed as both the start
                    // and end of the element.
                    int position = e.CharIndex - messageSelection.MessageStartPosition;
                    e.ToolTipText = HL7Util.CreateMessageSelectionArgs(messageSelection.Message, messageSelection.MessageIndex, position, position, messageSelection.MessageStartPosition, _data.SpecificationDocument, _data.SpecificationDefinition).Text;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Keeps the message starts in line with an edit and tells the owner which message changed.
        /// </summary>
        private void View_Text_Changed(object sender, NumeredTextBoxSelectionEventArgs e)
        {
            try
            {
                string text = _view.Messages ?? string.Empty;
                // Positive for insertions, negative for deletions, measured against the length
                // recorded at the last write or edit.
                int lengthChange = text.Length - _displayedTextLength;
                _displayedTextLength = text.Length;
                for (int index = 0; index < _messageStartPositions.Count; index++)
                {
                    // Starts after the edit point move by the change but not before the edit
                    // point: deleting 4 characters at 50 turns a start of 60 into 56 and one of 52
                    // into 50; for an insertion the threshold is moved back by the inserted
                    // length.
                    if (_messageStartPositions[index] > e.StartPosition - Math.Max(0, lengthChange))
                    {
                        _messageStartPositions[index] = Math.Max(e.StartPosition, _messageStartPositions[index] + lengthChange);
                    }
                }
                // The edited message is the one of the text, which the listeners keep in place of the one read
                MessageSelectionArgs messageSelection = GetMessageSelection(e.StartPosition);
                if (messageSelection != null)
                {
                    // Parsed from the edited message's own text, so the new message matches what
                    // is on screen.
                    messageSelection.Message = Message.Message.CreateMessageFromString(messageSelection.MessageContent);
                }
                OnText_Changed(this, new LogMessageListSelectionEventArgs(messageSelection));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_Content_Pasted(object sender, PasteContentOnSelectionEventArgs e)
        {
            try
            {
                var args = new PasteContentOnMessageEventArgs(e.Content);
                OnContent_Pasted(this, args);
                // The view learns whether the owning screen took the paste.
                e.Handled = args.Handled;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Passed on as is, with this presenter as sender.
        /// </summary>
        private void View_Messages_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            Messages_DragDrop?.Invoke(this, e);
        }

        private void View_SelectionChanged(object sender, NumeredTextBoxSelectionEventArgs e)
        {
            try
            {
                MessageSelectionArgs messageSelection = GetMessageSelection(e.StartPosition);
                OnSelectionChanged(this, new LogMessageListSelectionEventArgs(messageSelection));
                // The element may be null when the selection is outside all messages.
                if (_view.IsSearching)
                {
                    FindNext_SelectionChanged?.Invoke(this, new ObjectEventArgs(messageSelection));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_LoadMessage_Clicked(object sender, EventArgs e)
        {
            LoadMessage_Clicked?.Invoke(this, e);
        }

        #endregion

        #region Event raisers

        /// <summary>
        /// Each raiser invokes its event only when something is subscribed; being virtual, a
        /// subclass can intercept it.
        /// </summary>
        protected virtual void OnActions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            Actions_Needed?.Invoke(sender, e);
        }

        protected virtual void OnMessageDefinition_Actions_Needed(object sender, MessageSelectionActionsNeededEventArgs e)
        {
            MessageDefinition_Actions_Needed?.Invoke(sender, e);
        }

        protected virtual void OnContent_Pasted(object sender, PasteContentOnMessageEventArgs e)
        {
            Content_Pasted?.Invoke(sender, e);
        }

        protected virtual void OnSelectionChanged(object sender, LogMessageListSelectionEventArgs e)
        {
            SelectionChanged?.Invoke(sender, e);
        }

        protected virtual void OnText_Changed(object sender, LogMessageListSelectionEventArgs e)
        {
            Text_Changed?.Invoke(sender, e);
        }

        protected virtual void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
        {
            ShowProfileDefinition_Clicked?.Invoke(sender, e);
        }

        protected virtual void OnDisplayedMessages_Changed(object sender, ObjectEventArgs e)
        {
            DisplayedMessages_Changed?.Invoke(sender, e);
        }

        /// <summary>
        /// Raised only from the private SaveResult, after a save that did not throw.
        /// </summary>
        protected virtual void OnSaveResult_Done(object sender, EventArgs e)
        {
            SaveResult_Done?.Invoke(sender, e);
        }

        #endregion
    }
}
