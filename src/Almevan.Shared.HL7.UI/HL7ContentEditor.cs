/*
 * Edits the content of one message element through a text box, a drop-down of table values that
 * copies the chosen value into the text box, and a checkbox that swaps the text for a generator
 * picked from a second drop-down. Every change to the text box is written straight into the bound
 * content model, so the model always holds what is shown. The form raises events for the checkbox,
 * OK, Cancel, variable creation and closing, and the presenter reacts to them and pushes data back
 * through the properties. The presenter is registered last, once every control is built and wired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Editor of the content of one element of a message: its text, a value of its table, or a variable
    /// (generator) used instead of the text.
    /// </summary>
    public class HL7ContentEditor : BaseForm, IHL7ContentEditorView
    {
        #region Members

        private readonly HL7ContentEditorPresenter _presenter;
        private readonly TextBox _txtContent;
        private readonly ComboBox _cboTableEntries;
        private readonly CheckBox _chkUseVariable;
        private readonly ComboBox _cboGenerators;
        private readonly Button _btnCreateVariable;
        /// <summary>
        /// Model being edited; while it is non-null, each TextChanged of the text box overwrites
        /// its ContentText.
        /// </summary>
        private HL7ContentEditorModel _content;
        private List<Generator> _generators;
        /// <summary>
        /// Kept only so the getter can return the list; the drop-down itself holds just the entry
        /// values.
        /// </summary>
        private List<Shared.Table.TableEntry> _tableEntries;

        #endregion

        #region Events

        public event EventHandler<EventArgs> UseVariable_CheckedChanged;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> CreateVariable_Clicked;
        public event EventHandler<EventArgs> Form_Closed;

        #endregion

        #region Constructors

        public HL7ContentEditor(HL7ContentEditorPresenter presenter)
        {
            _presenter = presenter;
            Size = new System.Drawing.Size(500, 260);

            _txtContent = new TextBox { Dock = DockStyle.Top };
            _cboTableEntries = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            _chkUseVariable = new CheckBox { Dock = DockStyle.Top, Text = "Use a variable" };
            _cboGenerators = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
            _btnCreateVariable = new Button { Dock = DockStyle.Top, Text = "Create variable" };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var btnCancel = new Button { Text = "Cancel" };
            var btnOk = new Button { Text = "OK" };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            // With Dock Top, the control added last docks first, so the text box sits at the top,
            // then the table drop-down, checkbox, generator drop-down and create button, with the
            // OK/Cancel panel at the bottom.
            Controls.Add(_btnCreateVariable);
            Controls.Add(_cboGenerators);
            Controls.Add(_chkUseVariable);
            Controls.Add(_cboTableEntries);
            Controls.Add(_txtContent);
            Controls.Add(buttons);
            // Enter clicks OK and Escape clicks Cancel, so both keys raise the same events as the
            // buttons.
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            btnOk.Click += (sender, e) => Ok_Clicked?.Invoke(this, EventArgs.Empty);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, EventArgs.Empty);
            _btnCreateVariable.Click += (sender, e) => CreateVariable_Clicked?.Invoke(this, EventArgs.Empty);
            _chkUseVariable.CheckedChanged += chkUseVariable_CheckedChanged;
            // Only a committed choice from the list copies its value into the text box, and that
            // text change is what writes it into the model through the TextChanged handler.
            _cboTableEntries.SelectionChangeCommitted += (sender, e) => _txtContent.Text = _cboTableEntries.SelectedItem as string;
            // Write-through from the text box to the model; while no content is set, typing
            // changes nothing but the control.
            _txtContent.TextChanged += (sender, e) =>
            {
                if (_content != null)
                {
                    _content.ContentText = _txtContent.Text;
                }
            };
            FormClosed += (sender, e) => Form_Closed?.Invoke(this, EventArgs.Empty);

            // Called after every control and handler exists, so anything the presenter sets or
            // subscribes while registering finds the form complete.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public bool UseVariableEnabled
        {
            set { _chkUseVariable.Enabled = value; }
        }

        public bool CreateVariableEnabled
        {
            set { _btnCreateVariable.Enabled = value; }
        }

        public string CreateVariableText
        {
            set { _btnCreateVariable.Text = value; }
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public HL7ContentEditorModel Content
        {
            get { return _content; }
            set
            {
                // The model is assigned before the text, so the TextChanged raised by the next
                // line writes into the new model and not into the previous one.
                _content = value;
                _txtContent.Text = _content != null ? _content.ContentText : string.Empty;
                // Null content gives an empty, editable box; otherwise the model's IsReadOnly flag
                // decides.
                _txtContent.ReadOnly = _content != null && _content.IsReadOnly;
            }
        }

        public List<Generator> Generators
        {
            get { return _generators; }
            set
            {
                _generators = value;
                // The list is rebuilt from scratch on every set, so a null value leaves the
                // generator drop-down empty.
                _cboGenerators.Items.Clear();
                if (_generators != null)
                {
                    _cboGenerators.Items.AddRange(_generators.Cast<object>().ToArray());
                }
            }
        }

        public bool UseVariable
        {
            get { return _chkUseVariable.Checked; }
            set { _chkUseVariable.Checked = value; }
        }

        public Generator SelectedGenerator
        {
            get { return _cboGenerators.SelectedItem as Generator; }
            set { _cboGenerators.SelectedItem = value; }
        }

        public List<Shared.Table.TableEntry> TableEntries
        {
            get { return _tableEntries; }
            set
            {
                _tableEntries = value;
                _cboTableEntries.Items.Clear();
                if (_tableEntries != null)
                {
                    // Only each entry's Value goes into the drop-down, so SelectedItem is a value
                    // and not a TableEntry.
                    _cboTableEntries.Items.AddRange(_tableEntries.Select(entry => (object)entry.Value).ToArray());
                }
                // The table drop-down is shown only when at least one entry exists; null and an
                // empty list both hide it.
                _cboTableEntries.Visible = _tableEntries != null && _tableEntries.Count > 0;
            }
        }

        public string SelectedTableEntryValue
        {
            // Reads the text box rather than the drop-down, so a value typed by hand is returned
            // as well.
            get { return _txtContent.Text; }
            set { _txtContent.Text = value; _cboTableEntries.SelectedItem = value; }
        }

        #endregion

        #region Methods

        public void CloseHL7ContentEditor()
        {
            Close();
        }

        public void SelectContent()
        {
            // Focus comes first so the selection is visible and typing replaces the whole content.
            _txtContent.Focus();
            _txtContent.SelectAll();
        }

        #endregion

        #region Private methods

        private void chkUseVariable_CheckedChanged(object sender, EventArgs e)
        {
            // Using a variable disables the text box and enables the generator choice; clearing it
            // does the reverse, and the presenter is told afterwards.
            _cboGenerators.Enabled = _chkUseVariable.Checked;
            _txtContent.Enabled = !_chkUseVariable.Checked;
            UseVariable_CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
