/*
 * Dialog listing template names for the user to pick one, with Ok, Cancel and an edit link. The
 * view itself only raises events for these actions. Its presenter, given to the constructor, is
 * registered when the form loads and unregistered when the form is disposed. The presenter reads
 * and sets the title, message, template list and selected index through the view's properties. The
 * selected index matches the position in CustomTemplates because the list box holds the names in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog choosing the custom template to use (with a link to the template editor).
    /// </summary>
    public class CustomTemplateSelector : BaseForm, ICustomTemplateSelectorView
    {
        #region Member Variables
        /// <summary>
        /// Held for the view's lifetime: View_Load registers this view with it and Dispose
        /// unregisters it.
        /// </summary>
        private readonly CustomTemplateSelectorPresenter _presenter;
        /// <summary>
        /// Only stored and returned; nothing in this form displays it.
        /// </summary>
        private CustomTemplateModel _customTemplate;
        private List<CustomTemplate> _customTemplates;
        private Label lblMessage;
        private ListBox lstCustomTemplates;
        private System.Windows.Forms.LinkLabel lnkEditTemplate;
        private Panel panelMenu;
        private Button btnOk;
        private Button btnCancel;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> EditTemplate_Clicked;

        #endregion

        #region Constructor

        public CustomTemplateSelector(CustomTemplateSelectorPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            // Registration waits for Load, so the presenter sees a view whose controls
            // InitializeControls has already built.
            Load += View_Load;
        }

        #endregion

        #region Properties

        public string Title
        {
            get { return Text; }
            // Null becomes empty text; Message does the same.
            set { Text = value ?? string.Empty; }
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value ?? string.Empty; }
        }

        public CustomTemplateModel CustomTemplate
        {
            get { return _customTemplate; }
            set { _customTemplate = value; }
        }

        /// <summary>
        /// Gets/sets the templates to choose from.
        /// </summary>
        public List<CustomTemplate> CustomTemplates
        {
            get
            {
                return _customTemplates;
            }
            set
            {
                _customTemplates = value;
                // The list is rebuilt from scratch; a null value leaves it empty while the field
                // keeps null.
                lstCustomTemplates.Items.Clear();
                foreach (CustomTemplate template in value ?? new List<CustomTemplate>())
                {
                    // Only names are shown, in list order, so list box index i is
                    // CustomTemplates[i].
                    lstCustomTemplates.Items.Add(template.Name);
                }
            }
        }

        /// <summary>
        /// Gets/sets the index of the chosen template (-1: none).
        /// </summary>
        public int SelectedCustomTemplateIndex
        {
            get { return lstCustomTemplates.SelectedIndex; }
            // Indexes at or past the item count clear the selection, e.g. 3 with three templates
            // gives -1.
            set { lstCustomTemplates.SelectedIndex = value < lstCustomTemplates.Items.Count ? value : -1; }
        }

        #endregion

        #region Methods

        public void CloseCustomTemplateSelector()
        {
            Close();
        }

        /// <summary>
        /// The editor is opened with this dialog as owner, and its presenter is handed back to the
        /// caller.
        /// </summary>
        public CustomTemplateEditorPresenter ShowCustomTemplateEditor(CustomTemplateModel data)
        {
            return NavigationManager.Instance.ShowCustomTemplateEditor(this, data);
        }

        private void InitializeControls()
        {
            lblMessage = new Label { Dock = DockStyle.Top, Height = 36, Padding = new Padding(8, 8, 8, 0), Name = "lblMessage" };
            lstCustomTemplates = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, Name = "lstCustomTemplates" };
            // Double-clicking a name acts like pressing Ok.
            lstCustomTemplates.DoubleClick += btnOk_Click;
            lnkEditTemplate = new System.Windows.Forms.LinkLabel { Dock = DockStyle.Bottom, Height = 22, Text = "Edit templates", Name = "lnkEditTemplate" };
            lnkEditTemplate.LinkClicked += lnkEditTemplate_LinkClicked;
            btnOk = new Button { Text = "Ok", Name = "btnOk", Size = new Size(75, 23), Location = new Point(222, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, ButtonStyle = ButtonStyle.Highlight };
            btnCancel = new Button { Text = "Cancel", Name = "btnCancel", Size = new Size(75, 23), Location = new Point(303, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;
            panelMenu = new Panel { Dock = DockStyle.Bottom, Size = new Size(390, 40), Name = "panelMenu" };
            panelMenu.Controls.Add(btnOk);
            panelMenu.Controls.Add(btnCancel);

            // Enter presses Ok and Escape presses Cancel.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(390, 280);
            // Docked controls are laid out from the last added to the first. So panelMenu takes
            // the bottom, lblMessage the top, lnkEditTemplate the bottom above the buttons, and
            // the Fill list box gets the remaining space. Changing this order changes the layout.
            Controls.Add(lstCustomTemplates);
            Controls.Add(lnkEditTemplate);
            Controls.Add(lblMessage);
            Controls.Add(panelMenu);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CustomTemplateSelector";
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            // The presenter also receives the resource manager of Resource together with the view.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Ok_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void lnkEditTemplate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditTemplate_Clicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Any exception from unhooking, unregistering or base disposal is swallowed, so
            // Dispose never throws.
            try
            {
                if (disposing)
                {
                    // Load is unhooked before the presenter lets go of the view.
                    Load -= View_Load;
                    // The null check skips unregistering when no presenter was given.
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
