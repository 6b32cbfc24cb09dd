/*
 * Wraps a rich text box with an "Empty value." label docked above it. The label shows only when
 * null text is enabled and the box is empty. Assigning a TextBoxEditorModel copies its
 * placeholder, read-only flag and text into the controls, and the resulting TextChanged re-checks
 * the label. Actions_Needed from the inner box is re-raised from this control.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public partial class TextEditorControl : BaseControl, ITextEditorControlView
    {
        private TextEditorControlPresenter _presenter;
        private TextBoxEditorModel _textBoxEditor;
        /// <summary>
        /// False by default, so InitializeDisplay leaves the label hidden.
        /// </summary>
        private bool _nullTextAvailable;

        public TextEditorControl(TextEditorControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        public event EventHandler<TextSelectionActionsNeededEventArgs> Actions_Needed;

        public TextBoxEditorModel TextBoxEditor
        {
            get
            {
                return _textBoxEditor;
            }
            set
            {
                _textBoxEditor = value;
                // Assigning null stores it but leaves the label, border, read-only state and text
                // as they were.
                if (TextBoxEditor != null)
                {
                    // A null NullText keeps whatever label text is already shown.
                    lblEmptyValue.Text = TextBoxEditor.NullText ?? lblEmptyValue.Text;
                    // Read-only editors are shown borderless.
                    txtValue.BorderStyle = TextBoxEditor.IsReadOnly ? BorderStyle.None : BorderStyle.Fixed3D;
                    txtValue.ReadOnly = TextBoxEditor.IsReadOnly;
                    txtValue.Text = TextBoxEditor.Text;
                }
            }
        }

        public bool NullTextAvailable
        {
            get
            {
                return _nullTextAvailable;
            }
            set
            {
                // Only a real change triggers a visibility update.
                if (value != NullTextAvailable)
                {
                    _nullTextAvailable = value;
                    ManageNullTextVisibility();
                }
            }
        }

        protected void OnActions_Needed(TextSelectionActionsNeededEventArgs e)
        {
            Actions_Needed?.Invoke(this, e);
        }

        private void InitializeDisplay()
        {
            ManageNullTextVisibility();
        }

        private void ManageNullTextVisibility()
        {
            // For example, with NullTextAvailable true, text "" shows the label and text "a" hides
            // it.
            lblEmptyValue.Visible = NullTextAvailable && string.IsNullOrEmpty(txtValue.Text);
        }

        private void txtValue_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            OnActions_Needed(e);
        }

        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            try
            {
                ManageNullTextVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Wrapped so that a failure while detaching or unregistering still lets the
                // components and the base control be disposed.
                try
                {
                    txtValue.Actions_Needed -= txtValue_Actions_Needed;
                    txtValue.TextChanged -= txtValue_TextChanged;
                    if (_presenter != null) { _presenter.UnregisterView(); }
                }
                catch { 
                    // always try to dispose all stuffs independently (add a try/catch)
                }
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }
    }
}
