/*
 * Dialog for editing a generator's preprocessors, shown as a grid of find what / replace by pairs.
 * Setting GeneratorPreprocessorEditorData binds the grid to the model's Preprocessors list; the
 * grid has only the two declared columns, mapped to FindWhat and ReplaceBy. The Delete all link,
 * Ok and Cancel raise events and do nothing else here, leaving the work to whoever handles them.
 * The view registers with the presenter when the form loads, not when it is constructed, and
 * CloseGeneratorPreprocessorEditor closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog editing the preprocessors of a generator: a list of "find what / replace by" pairs applied to the
    /// generated value.
    /// </summary>
    public class GeneratorPreprocessorEditor : BaseForm, IGeneratorPreprocessorEditorView
    {
        #region Member Variables
        private readonly GeneratorPreprocessorEditorPresenter _presenter;
        private GeneratorPreprocessorEditorModel _generatorPreprocessorEditorData;
        private DataGridView grdPreprocessors;
        private Panel panelMenu;
        private System.Windows.Forms.LinkLabel btnDeletePreprocessors;
        private Button btnOk;
        private Button btnCancel;
        #endregion

        #region Events

        public event EventHandler<EventArgs> DeletePreprocessors_Clicked;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        /// <summary>
        /// Registration waits for the Load event, so it happens the first time the form is shown; a
        /// form that is built but never shown never registers with the presenter.
        /// </summary>
        public GeneratorPreprocessorEditor(GeneratorPreprocessorEditorPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            Load += View_Load;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the preprocessors edited.
        /// </summary>
        public GeneratorPreprocessorEditorModel GeneratorPreprocessorEditorData
        {
            get
            {
                return _generatorPreprocessorEditorData;
            }
            set
            {
                _generatorPreprocessorEditorData = value;
                // A null model sets a null DataSource, which leaves the grid with no rows.
                grdPreprocessors.DataSource = value != null ? value.Preprocessors : null;
            }
        }

        #endregion

        #region Methods

        public void CloseGeneratorPreprocessorEditor()
        {
            Close();
        }

        private void InitializeControls()
        {
            // AutoGenerateColumns is false, so the grid shows only the two columns added below,
            // whatever other properties the items have; the add row at the bottom lets the user
            // append a pair.
            grdPreprocessors = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = true,
                AllowUserToDeleteRows = true,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = Color.White,
                BorderStyle = BorderStyle.None,
                RowHeadersVisible = false,
                Name = "grdPreprocessors"
            };
            grdPreprocessors.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "FindWhat", HeaderText = "Find what", Name = "colFindWhat" });
            grdPreprocessors.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ReplaceBy", HeaderText = "Replace by", Name = "colReplaceBy" });

            // A LinkLabel acts as the Delete all button; its click is passed on as
            // DeletePreprocessors_Clicked.
            btnDeletePreprocessors = new System.Windows.Forms.LinkLabel { AutoSize = true, Location = new Point(10, 13), Text = "Delete all", Name = "btnDeletePreprocessors" };
            btnDeletePreprocessors.LinkClicked += btnDeletePreprocessors_LinkClicked;
            // Ok sits at 262 and Cancel at 343: with a width of 75 each, that leaves a 6 pixel gap
            // between them and 430 - 343 - 75 = 12 pixels to the right edge, kept by the right
            // anchors.
            btnOk = new Button { Text = "Ok", Name = "btnOk", Size = new Size(75, 23), Location = new Point(262, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, ButtonStyle = ButtonStyle.Highlight };
            btnCancel = new Button { Text = "Cancel", Name = "btnCancel", Size = new Size(75, 23), Location = new Point(343, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;
            panelMenu = new Panel { Dock = DockStyle.Bottom, Size = new Size(430, 40), Name = "panelMenu" };
            panelMenu.Controls.Add(btnDeletePreprocessors);
            panelMenu.Controls.Add(btnOk);
            panelMenu.Controls.Add(btnCancel);

            // Escape clicks btnCancel and so raises Cancel_Clicked; no AcceptButton is set, so
            // Enter stays with the grid while a cell is being edited.
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(430, 280);
            Controls.Add(grdPreprocessors);
            Controls.Add(panelMenu);
            MinimizeBox = false;
            Name = "GeneratorPreprocessorEditor";
            Text = "Preprocessors";
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void btnDeletePreprocessors_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DeletePreprocessors_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // EndEdit commits a cell that is still being edited into its bound item before
            // Ok_Clicked is raised, so a value typed without leaving the cell reaches the
            // handlers.
            grdPreprocessors.EndEdit();
            Ok_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Detaches the Load handler and unregisters from the presenter, both only when disposing
        /// is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    Load -= View_Load;
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
