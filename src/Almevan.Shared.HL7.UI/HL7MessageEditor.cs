/*
 * Shows one message as editable raw text beside a tree of its segments, fields and components and
 * a list of its validation errors. Edits typed in the text box are copied into the message model
 * and announced through HL7Message_DataChanged, after which the presenter rebuilds the tree
 * through RefreshMessagesTree; text set from code is kept out of that loop by a guard flag. The
 * validation list follows the model through its ValidationErrors_DataChanged event, which is moved
 * from the old model to the new one each time the model is replaced. Selection and underlining
 * helpers restore the user's selection after working on another range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// HL7 message editor dialog: the text of the message, its tree (segments, fields, components) and its
    /// validation errors, with OK and Cancel.
    /// </summary>
    public class HL7MessageEditor : BaseForm, IHL7MessageEditorView
    {
        #region Members

        private readonly HL7MessageEditorPresenter _presenter;
        private readonly CxTreeView _trvMessage;
        private readonly RichTextBox _txtMessage;
        private readonly ListBox _lstValidationErrors;
        private readonly CheckBox _chkHideEmptyElements;
        private HL7MessageEditorModel _hl7Message;
        /// <summary>
        /// True only while SetMessageText is assigning the text, so the TextChanged handler can
        /// tell code updates from user edits.
        /// </summary>
        private bool _updatingText;

        #endregion

        #region Events

        public event EventHandler<EventArgs> HL7Message_DataChanged;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> Form_Closed;
        public event EventHandler<NodeSelectionActionsNeededEventArgs> HL7Message_Actions_Needed;
        public event EventHandler<EventArgs> HL7Message_NodeMouseDoubleClicked;
        public event EventHandler<EventArgs> HL7Message_SelectionChanged;
        public event EventHandler<EventArgs> Validator_SelectionChanged;

        #endregion

        #region Constructors

        public HL7MessageEditor(HL7MessageEditorPresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(1024, 768);

            _trvMessage = new CxTreeView { Dock = DockStyle.Left, Width = 350 };
            _txtMessage = new RichTextBox { Dock = DockStyle.Fill, WordWrap = false, DetectUrls = false, HideSelection = false, Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F) };
            _lstValidationErrors = new ListBox { Dock = DockStyle.Bottom, Height = 150 };
            _chkHideEmptyElements = new CheckBox { Dock = DockStyle.Top, Text = "Hide empty elements" };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var btnCancel = new Button { Text = "Cancel" };
            var btnOk = new Button { Text = "OK" };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            // The fill text box is added first and the docked controls after it, so the tree,
            // error list, checkbox and buttons take their edges and the text box gets the space
            // left.
            Controls.Add(_txtMessage);
            Controls.Add(_lstValidationErrors);
            Controls.Add(_trvMessage);
            Controls.Add(_chkHideEmptyElements);
            Controls.Add(buttons);

            btnOk.Click += (sender, e) => Ok_Clicked?.Invoke(this, EventArgs.Empty);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, EventArgs.Empty);
            FormClosed += (sender, e) => Form_Closed?.Invoke(this, EventArgs.Empty);
            _txtMessage.TextChanged += txtMessage_TextChanged;
            // Toggling the checkbox before a model is set raises nothing, since there is no
            // message to rebuild the tree from.
            _chkHideEmptyElements.CheckedChanged += (sender, e) => { if (_hl7Message != null) HL7Message_DataChanged?.Invoke(this, EventArgs.Empty); };
            _trvMessage.SelectedNodeChanged += (sender, e) => HL7Message_SelectionChanged?.Invoke(this, EventArgs.Empty);
            _trvMessage.NodeMouseDoubleClick += (sender, e) => HL7Message_NodeMouseDoubleClicked?.Invoke(this, EventArgs.Empty);
            // Passes the tree's own arguments through so the presenter can fill in the actions for
            // the node.
            _trvMessage.Actions_Needed += (sender, e) => HL7Message_Actions_Needed?.Invoke(this, e);
            _lstValidationErrors.SelectedIndexChanged += (sender, e) => Validator_SelectionChanged?.Invoke(this, EventArgs.Empty);

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public HL7MessageEditorModel HL7Message
        {
            get { return _hl7Message; }
            set
            {
                // Unhooks the old model first so its later validation changes no longer rewrite
                // this form's error list.
                if (_hl7Message != null)
                {
                    _hl7Message.ValidationErrors_DataChanged -= HL7Message_ValidationErrors_DataChanged;
                }
                _hl7Message = value;
                if (_hl7Message != null)
                {
                    _hl7Message.ValidationErrors_DataChanged += HL7Message_ValidationErrors_DataChanged;
                    Text = _hl7Message.Name;
                    _txtMessage.ReadOnly = _hl7Message.IsReadOnly;
                }
                // Uses SetMessageText so that loading a model does not count as an edit and raises
                // no DataChanged.
                SetMessageText(_hl7Message != null ? _hl7Message.Message : string.Empty);
                DisplayValidationErrors();
            }
        }

        public bool HL7MessageTreeEnabled
        {
            get { return _trvMessage.Enabled; }
            set { _trvMessage.Enabled = value; }
        }

        public List<BaseEditorNode> RootNodes
        {
            // Builds a new list on every read and keeps only BaseEditorNode roots, leaving out any
            // other node type.
            get { return _trvMessage.RootNodes.OfType<BaseEditorNode>().ToList(); }
        }

        public BaseNode SelectedHL7MessageNode
        {
            get { return _trvMessage.SelectedBaseNode; }
            set { _trvMessage.SelectedBaseNode = value; }
        }

        public HL7MessageValidationError SelectedValidationError
        {
            get { return _lstValidationErrors.SelectedItem as HL7MessageValidationError; }
            set { _lstValidationErrors.SelectedItem = value; }
        }

        public bool HideEmptyElements
        {
            get { return _chkHideEmptyElements.Checked; }
            set { _chkHideEmptyElements.Checked = value; }
        }

        #endregion

        #region Methods

        public void RefreshMessagesTree(List<Message.Message> messages, SpecificationDefinition specificationDefinition)
        {
            // The checkbox means hide, while the builder takes a flag for showing empty elements,
            // hence the negation; the model's UsageTypeToHide is passed on only when a model is
            // set.
            _trvMessage.RootNodes = HL7MessageTreeModel.GetMessagesRepresentation(messages, specificationDefinition, !HideEmptyElements, _hl7Message != null ? _hl7Message.UsageTypeToHide : null);
        }

        public HL7ContentEditorPresenter ShowContentEditor(HL7ContentEditorModel data)
        {
            return NavigationManager.Instance.ShowHL7ContentEditor(this, data);
        }

        public void CloseHL7MessageEditor()
        {
            Close();
        }

        public void SelectText(int indexStart, int indexEnd, int scrollToIndex)
        {
            // The length is clamped at zero, so reversed bounds give an empty selection at
            // indexStart: for example (10, 4) selects nothing at 10.
            _txtMessage.Select(indexStart, Math.Max(0, indexEnd - indexStart));
            // A negative index or one past the text length skips scrolling; for example -1 keeps
            // the view where it is.
            if (scrollToIndex >= 0 && scrollToIndex <= _txtMessage.TextLength)
            {
                // ScrollToCaret works from the caret, so the selection is saved, the caret is
                // moved to scrollToIndex to scroll there, and the saved selection is put back.
                int selectionStart = _txtMessage.SelectionStart;
                int selectionLength = _txtMessage.SelectionLength;
                _txtMessage.SelectionStart = scrollToIndex;
                _txtMessage.ScrollToCaret();
                _txtMessage.Select(selectionStart, selectionLength);
            }
        }

        public void UnderlineText(int indexStart, int indexEnd)
        {
            int selectionStart = _txtMessage.SelectionStart;
            int selectionLength = _txtMessage.SelectionLength;
            _txtMessage.Select(indexStart, Math.Max(0, indexEnd - indexStart));
            // The new font copies the base font with only the Underline style, so the marked range
            // loses any other style it had.
            _txtMessage.SelectionFont = new System.Drawing.Font(_txtMessage.Font, System.Drawing.FontStyle.Underline);
            _txtMessage.Select(selectionStart, selectionLength);
        }

        public void ClearAllSelection()
        {
            int selectionStart = _txtMessage.SelectionStart;
            // Resets the whole text to the base font, which removes every underline, then leaves
            // the caret at the old start with nothing selected.
            _txtMessage.SelectAll();
            _txtMessage.SelectionFont = _txtMessage.Font;
            _txtMessage.Select(selectionStart, 0);
        }

        public void ClearValidationErrorSelection()
        {
            _lstValidationErrors.ClearSelected();
        }

        #endregion

        #region Private methods

        private void SetMessageText(string text)
        {
            _updatingText = true;
            try
            {
                _txtMessage.Text = text ?? string.Empty;
            }
            finally
            {
                // Reset in finally so an exception while assigning the text cannot leave later
                // user edits ignored.
                _updatingText = false;
            }
        }

        private void DisplayValidationErrors()
        {
            // The list is cleared and refilled in full, so any selected error is dropped each time
            // the errors change.
            _lstValidationErrors.Items.Clear();
            if (_hl7Message != null && _hl7Message.ValidationErrors != null)
            {
                foreach (HL7MessageValidationError error in _hl7Message.ValidationErrors)
                {
                    _lstValidationErrors.Items.Add(error);
                }
            }
        }

        private void txtMessage_TextChanged(object sender, EventArgs e)
        {
            // Only user edits on a loaded model reach here; the model gets the new text before the
            // presenter hears about it.
            if (!_updatingText && _hl7Message != null)
            {
                _hl7Message.Message = _txtMessage.Text;
                HL7Message_DataChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void HL7Message_ValidationErrors_DataChanged(object sender, EventArgs e)
        {
            DisplayValidationErrors();
        }

        #endregion
    }
}
