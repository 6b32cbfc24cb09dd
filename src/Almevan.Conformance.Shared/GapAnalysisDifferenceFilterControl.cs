/*
 * Edits a list of filter entries in a grid bound to the model's Filters, with columns generated
 * from the entry properties. Button clicks, the template choice and cell edits become events for
 * the presenter. Each time a model is set, the columns are relabelled from resources and hidden by
 * name. The parenthesis and operator columns follow AdvancedMode. Before a Criteria cell is
 * edited, the view asks its subscribers for the values allowed and lets them cancel the edit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Dialog editing the filters of a difference grid of the gap analysis: one row per filter, default templates to
    /// start from, a basic and an advanced mode (parentheses and operators shown), OK and Cancel.
    /// </summary>
    public class GapAnalysisDifferenceFilterControl : GenericDialogControl, IGapAnalysisDifferenceFilterControlView
    {
        #region Members

        /// <summary>
        /// These names match the DataPropertyName of the generated columns; the columns are shown
        /// only in advanced mode.
        /// </summary>
        private static readonly string[] AdvancedColumns = { "OpeningParentheses", "OperatorType", "ClosingParentheses" };
        /// <summary>
        /// Columns for these properties are never shown.
        /// </summary>
        private static readonly string[] HiddenColumns = { "GridType", "ContainsAdvancedSettings" };

        private readonly GapAnalysisDifferenceFilterControlPresenter _presenter;
        private GapAnalysisDifferenceFilterModel _model;
        private bool _advancedMode;
        private DataGridView grdFilters;
        private ComboBox cboDefaultTemplates;
        private Button btnAddFilter;
        private Button btnDeleteAllFilters;
        private Button btnAdvancedMode;
        private Button btnOk;
        private Button btnCancel;

        #endregion

        #region Events

        public event EventHandler<EventArgs> AddFilter_Clicked;
        public event EventHandler<EventArgs> DeleteAllFilters_Clicked;
        public event EventHandler<ObjectEventArgs> DefaultTemplate_Selected;
        public event EventHandler<EventArgs> OK_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> AdvancedMode_Clicked;
        public event EventHandler<FilterCriteriaDataDomainNeededEventArgs> CriteriaDataDomain_Needed;

        #endregion

        #region Constructors

        public GapAnalysisDifferenceFilterControl(GapAnalysisDifferenceFilterControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public GapAnalysisDifferenceFilterModel GapAnalysisDifferenceFilterModel
        {
            get { return _model; }
            set
            {
                _model = value;
                // With AutoGenerateColumns on, a new data source builds a new set of columns, so
                // the loop below must run after this line. A null model empties the grid.
                grdFilters.DataSource = _model != null ? _model.Filters : null;
                foreach (DataGridViewColumn column in grdFilters.Columns)
                {
                    // The resource key is a prefix plus the property name, for example
                    // lblGapAnalysisDifferenceFilterColumn_Criteria.
                    column.HeaderText = Resource.ResourceManager.GetString("lblGapAnalysisDifferenceFilterColumn_" + column.DataPropertyName);
                    column.Visible = Array.IndexOf(HiddenColumns, column.DataPropertyName) < 0;
                }
                // Runs after the loop, because the loop has just made the advanced columns
                // visible.
                ShowAdvancedColumns();
            }
        }

        public GapAnalysisDifferenceFilterEntryModel CurrentFilter
        {
            // Null when no row is current or when the bound item is not a filter entry.
            get { return grdFilters.CurrentRow != null ? grdFilters.CurrentRow.DataBoundItem as GapAnalysisDifferenceFilterEntryModel : null; }
        }

        public bool AdvancedMode
        {
            get { return _advancedMode; }
            set
            {
                _advancedMode = value;
                // The button names the mode it switches to, not the current one.
                btnAdvancedMode.Text = value ? "Basic mode" : "Advanced mode";
                ShowAdvancedColumns();
            }
        }

        public List<KeyValuePair<string, string>> DefaultTemplates
        {
            set
            {
                // Setting DataSource and SelectedIndex raises SelectedIndexChanged, so the handler
                // is detached to keep rebinding from raising DefaultTemplate_Selected as if the
                // user chose a template. -1 leaves no template selected.
                cboDefaultTemplates.SelectedIndexChanged -= cboDefaultTemplates_SelectedIndexChanged;
                cboDefaultTemplates.DisplayMember = "Key";
                cboDefaultTemplates.ValueMember = "Value";
                cboDefaultTemplates.DataSource = value;
                cboDefaultTemplates.SelectedIndex = -1;
                cboDefaultTemplates.SelectedIndexChanged += cboDefaultTemplates_SelectedIndexChanged;
            }
        }

        #endregion

        #region Methods

        private void ShowAdvancedColumns()
        {
            foreach (string name in AdvancedColumns)
            {
                // Looks the column up by Name, which for generated columns is the property name;
                // null when no model has built the columns yet.
                DataGridViewColumn column = grdFilters.Columns[name];
                if (column != null)
                {
                    column.Visible = _advancedMode;
                }
            }
        }

        private void InitializeComponent()
        {
            // Sized first: the anchored buttons keep their distance to the edges of the size they are added at.
            Size = new Size(584, 349);
            cboDefaultTemplates = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 250 };
            btnAddFilter = new Button { Text = "Add filter", Location = new Point(270, 11), Size = new Size(90, 25) };
            btnDeleteAllFilters = new Button { Text = "Delete all", Location = new Point(366, 11), Size = new Size(90, 25) };
            btnAdvancedMode = new Button { Text = "Advanced mode", Location = new Point(462, 11), Size = new Size(110, 25) };
            grdFilters = new DataGridView
            {
                Location = new Point(12, 44),
                Size = new Size(560, 260),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AutoGenerateColumns = true,
                AllowUserToAddRows = false
            };
            grdFilters.CellBeginEdit += grdFilters_CellBeginEdit;
            btnOk = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(416, 312), Size = new Size(75, 25) };
            btnCancel = new Button { Text = "Cancel", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(497, 312), Size = new Size(75, 25) };

            btnAddFilter.Click += (sender, e) => AddFilter_Clicked?.Invoke(this, e);
            btnDeleteAllFilters.Click += (sender, e) => DeleteAllFilters_Clicked?.Invoke(this, e);
            btnAdvancedMode.Click += (sender, e) => AdvancedMode_Clicked?.Invoke(this, e);
            btnOk.Click += (sender, e) => OK_Clicked?.Invoke(this, e);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, e);

            Controls.Add(cboDefaultTemplates);
            Controls.Add(btnAddFilter);
            Controls.Add(btnDeleteAllFilters);
            Controls.Add(btnAdvancedMode);
            Controls.Add(grdFilters);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
        }

        private void cboDefaultTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is null while nothing is selected, so clearing the selection raises no
            // event.
            if (cboDefaultTemplates.SelectedValue != null)
            {
                DefaultTemplate_Selected?.Invoke(this, new ObjectEventArgs(cboDefaultTemplates.SelectedValue));
            }
        }

        /// <summary>
        /// Before a criteria is edited, asks for the values it may take (usage codes, data types...).
        /// </summary>
        private void grdFilters_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Only Criteria cells of a current filter ask; other columns edit with no event.
            GapAnalysisDifferenceFilterEntryModel filter = CurrentFilter;
            if (filter != null && grdFilters.Columns[e.ColumnIndex].DataPropertyName == "Criteria")
            {
                var args = new FilterCriteriaDataDomainNeededEventArgs(filter.GetObjectFromModel());
                CriteriaDataDomain_Needed?.Invoke(this, args);
                // A subscriber that sets Cancel stops the grid from entering edit mode.
                e.Cancel = args.Cancel;
            }
        }

        #endregion
    }
}
