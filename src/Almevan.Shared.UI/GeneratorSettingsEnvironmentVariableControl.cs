/*
 * A user control that edits environment-specific values in a grid. Each row picks an environment
 * from a combo column, holds a value, and has a delete column. Setting GeneratorSettings moves the
 * PropertyChanged subscription to the new model and rebinds the rows to its Values and the combo
 * choices to its Environments. Grid delete actions and model changes are raised as events for the
 * presenter. The constructor registers the control with the presenter after building it, and
 * Dispose unregisters it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;

// ReSharper disable StringLiteralTypo
namespace Almevan.Shared.UI
{
    public class GeneratorSettingsEnvironmentVariableControl : BaseControl, IGeneratorSettingsEnvironmentVariableControlView
    {
        private GeneratorSettingsEnvironmentVariableControlPresenter _presenter;

        /// <summary>
        /// InitializeComponent names the combo column with this, and both binding methods use it to
        /// look the column up again.
        /// </summary>
        private const string COLUMN_DATAELEMENTS_ENVIRONMENT = "Environment";

        private IContainer components;
        private CxGridView grdEnvironmentValues;

        private GeneratorSettingsEnvironmentVariableModel _generatorSettings;

        public GeneratorSettingsEnvironmentVariableModel GeneratorSettings
        {
            get => _generatorSettings;
            set
            {
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged -= OnGeneratorSettings_PropertyChanged;
                }

                _generatorSettings = value;
                // A null model leaves the grid and combo column unbound and attaches no handler.
                ResetGeneratorSettingsBindings();

                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged += OnGeneratorSettings_PropertyChanged;
                }
            }
        }

        public event EventHandler GeneratorSettings_DeleteAllEnvironmentValues_Clicked;
        public event EventHandler<ObjectEventArgs> GeneratorSettings_DeleteEnvironmentValue_Clicked;
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        private void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            GeneratorSettings_PropertyChanged?.Invoke(sender, e);
        }

        private void grdEnvironmentValues_DeleteAll_Clicked(object sender, EventArgs e)
        {
            // The grid is passed through as the sender, not this control.
            GeneratorSettings_DeleteAllEnvironmentValues_Clicked?.Invoke(sender, e);
        }

        private void grdEnvironmentValues_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            // The item comes from the grid's current selection, not from the clicked cell's
            // arguments.
            GeneratorSettings_DeleteEnvironmentValue_Clicked?.Invoke(sender, new ObjectEventArgs(grdEnvironmentValues.SelectedDataBoundItem));
        }

        public GeneratorSettingsEnvironmentVariableControl(GeneratorSettingsEnvironmentVariableControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        private void ClearGeneratorSettingsBindings()
        {
            grdEnvironmentValues.DataSource = null;

            // The as-cast gives null if the column is missing or is not a combo column, and then
            // only the row binding is cleared.
            var environmentColumn = grdEnvironmentValues.Columns[COLUMN_DATAELEMENTS_ENVIRONMENT] as GridViewComboBoxColumn;

            if (environmentColumn != null)
            {
                // All three members are cleared together so no member names are left pointing at
                // the previous environments list.
                environmentColumn.DataSource = null;
                environmentColumn.DisplayMember = null;
                environmentColumn.ValueMember = null;
            }
        }

        private void ResetGeneratorSettingsBindings()
        {
            ClearGeneratorSettingsBindings();

            if (GeneratorSettings != null)
            {
                grdEnvironmentValues.DataSource = new BindingSource
                {
                    DataSource = GeneratorSettings.Values
                };

                var environmentColumn = grdEnvironmentValues.Columns[COLUMN_DATAELEMENTS_ENVIRONMENT] as GridViewComboBoxColumn;

                if (environmentColumn != null)
                {
                    // Each cell stores the chosen environment's Id in the row's EnvironmentId and
                    // shows its Name. For example, an environment with Id 5 and Name "Staging"
                    // displays "Staging" while the row holds 5.
                    environmentColumn.DataSource = new BindingSource
                    {
                        DataSource = GeneratorSettings.Environments
                    };

                    environmentColumn.DisplayMember = "Name";
                    environmentColumn.ValueMember = "Id";
                }
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Unregistering only when disposing is true keeps finalizer-time disposal from
                // touching the managed presenter.
                _presenter?.UnregisterView();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid fills the control inside a 3-pixel padding. Grouping and the built-in new-row
        /// line are turned off, so rows are added through the grid's add action instead.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var gridViewComboBoxColumn1 = new GridViewComboBoxColumn();
            var gridViewTextBoxColumn1 = new GridViewTextBoxColumn();
            var gridViewDeleteColumn = new Shared.UI.CustomDeleteColumn();
            grdEnvironmentValues = new Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(grdEnvironmentValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdEnvironmentValues.MasterTemplate)).BeginInit();
            SuspendLayout();
            //
            // grdEnvironmentValues
            //
            grdEnvironmentValues.AccessibleRole = AccessibleRole.Table;
            grdEnvironmentValues.AddRowOnAddClick = true;
            grdEnvironmentValues.AllowUserToAddRows = true;
            grdEnvironmentValues.AllowUserToDeleteRows = true;
            grdEnvironmentValues.AutoScroll = true;
            grdEnvironmentValues.BackColor = System.Drawing.Color.White;
            grdEnvironmentValues.Dock = DockStyle.Fill;
            grdEnvironmentValues.Location = new System.Drawing.Point(3, 3);
            // 
            // grdEnvironmentValues.MasterTemplate
            // 
            grdEnvironmentValues.MasterTemplate.AllowAddNewRow = false;
            grdEnvironmentValues.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            gridViewComboBoxColumn1.FieldName = "EnvironmentId";
            gridViewComboBoxColumn1.HeaderText = "ENVIRONMENT";
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MinWidth = 100;
            gridViewComboBoxColumn1.Name = COLUMN_DATAELEMENTS_ENVIRONMENT;
            gridViewComboBoxColumn1.Width = 131;
            gridViewTextBoxColumn1.FieldName = "Value";
            gridViewTextBoxColumn1.HeaderText = "VALUE";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MinWidth = 100;
            gridViewTextBoxColumn1.Name = "Value";
            gridViewTextBoxColumn1.Width = 134;
            gridViewDeleteColumn.AllowResize = false;
            gridViewDeleteColumn.AllowSort = false;
            gridViewDeleteColumn.HeaderText = "column1";
            gridViewDeleteColumn.MaxWidth = 30;
            gridViewDeleteColumn.MinWidth = 30;
            gridViewDeleteColumn.Name = "Delete";
            gridViewDeleteColumn.Width = 30;
            grdEnvironmentValues.MasterTemplate.Columns.Add(gridViewComboBoxColumn1);
            grdEnvironmentValues.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            grdEnvironmentValues.MasterTemplate.Columns.Add(gridViewDeleteColumn);
            grdEnvironmentValues.MasterTemplate.EnableGrouping = false;
            grdEnvironmentValues.MasterTemplate.ShowRowHeaderColumn = false;
            grdEnvironmentValues.Name = "grdEnvironmentValues";
            grdEnvironmentValues.RootElement.MinSize = new System.Drawing.Size(0, 0);
            grdEnvironmentValues.Size = new System.Drawing.Size(294, 194);
            grdEnvironmentValues.TabIndex = 0;
            grdEnvironmentValues.Text = "cxGridView1";
            grdEnvironmentValues.ThemeName = "AlmevanTheme";
            grdEnvironmentValues.DeleteClick += grdEnvironmentValues_DeleteClick;
            grdEnvironmentValues.DeleteAll_Clicked += grdEnvironmentValues_DeleteAll_Clicked;
            // 
            // GeneratorSettingsEnvironmentVariableControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = System.Drawing.Color.WhiteSmoke;
            Controls.Add(grdEnvironmentValues);
            Name = "GeneratorSettingsEnvironmentVariableControl";
            Padding = new Padding(3);
            Size = new System.Drawing.Size(300, 200);
            ((System.ComponentModel.ISupportInitialize)(grdEnvironmentValues.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdEnvironmentValues)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// The explicit interface member sends IBaseView.Show to the control's own Show.
        /// </summary>
        void IBaseView.Show()
        {
            Show();
        }
    }
}
