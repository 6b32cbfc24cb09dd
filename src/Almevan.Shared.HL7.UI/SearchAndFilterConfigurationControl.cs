/*
 * Binds three check boxes two-way to the boolean settings of a SearchAndFilterConfigurationModel
 * and passes the model's PropertyChanged notifications on as this control's own event. The
 * constructor builds the controls and then registers the control with its presenter as the view.
 * Assigning SearchAndFilterConfiguration moves the PropertyChanged subscription to the new model
 * and rebuilds the bindings. Dispose removes the bindings.
 */
using Almevan.Shared.HL7.UI.Presentation;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.UI.Resources;

namespace Almevan.Shared.HL7.UI
{
    public class SearchAndFilterConfigurationControl : BaseControl, ISearchAndFilterConfigurationControlView
    {
        private SearchAndFilterConfigurationControlPresenter _presenter = null;
        private SearchAndFilterConfigurationModel _searchAndFilterConfiguration = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox chkCaseSensitiveDataFilter;
        private System.Windows.Forms.CheckBox chkAddMetadataToResult;
        private System.Windows.Forms.CheckBox chkAutoApplyChanges;

        public SearchAndFilterConfigurationControl(SearchAndFilterConfigurationControlPresenter presenter)
        {
            _presenter = presenter;

            // Controls must exist before registration, because assigning the model during
            // registration adds bindings to these check boxes.
            InitializeComponent();

            // Register this View
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #region Event Section

        public event EventHandler<PropertyChangedEventArgs> SearchAndFilterConfiguration_PropertyChanged;

        /// <summary>
        /// The model stays the sender, so subscribers see which configuration object changed rather
        /// than this control.
        /// </summary>
        private void searchAndFilterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSearchAndFilterConfiguration_PropertyChanged(sender, e);
        }
        #endregion

        #region Properties Section

        public SearchAndFilterConfigurationModel SearchAndFilterConfiguration
        {
            get
            {
                return _searchAndFilterConfiguration;
            }
            set
            {
                // Unhooking first means a replaced model stops raising this control's event, and
                // reassigning the same instance does not attach the handler twice.
                if (_searchAndFilterConfiguration != null)
                    _searchAndFilterConfiguration.PropertyChanged -= searchAndFilterConfiguration_PropertyChanged;

                _searchAndFilterConfiguration = value;
                ResetSearchAndFilterConfigurationBindings();

                if (_searchAndFilterConfiguration != null)
                    _searchAndFilterConfiguration.PropertyChanged += searchAndFilterConfiguration_PropertyChanged;
            }
        }

        #endregion

        #region Methods Section

        protected void OnSearchAndFilterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (SearchAndFilterConfiguration_PropertyChanged != null)
                SearchAndFilterConfiguration_PropertyChanged(sender, e);
        }

        private void ClearSearchAndFilterConfigurationBindings()
        {
            // Clearing first is required because adding a second binding for the same Checked
            // property of a control throws in WinForms data binding.
            chkCaseSensitiveDataFilter.DataBindings.Clear();
            chkAddMetadataToResult.DataBindings.Clear();
            chkAutoApplyChanges.DataBindings.Clear();
        }

        private void ResetSearchAndFilterConfigurationBindings()
        {
            ClearSearchAndFilterConfigurationBindings();
            // With a null model the check boxes are left unbound and keep their last checked
            // state.
            if (SearchAndFilterConfiguration != null)
            {
                // OnPropertyChanged pushes each toggle to the model at once instead of waiting for
                // validation or loss of focus; formatting is disabled because both sides are
                // booleans.
                chkCaseSensitiveDataFilter.DataBindings.Add("Checked", SearchAndFilterConfiguration, "CaseSensitiveDataFilter", false, DataSourceUpdateMode.OnPropertyChanged);
                chkAddMetadataToResult.DataBindings.Add("Checked", SearchAndFilterConfiguration, "AddMetadataToResult", false, DataSourceUpdateMode.OnPropertyChanged);
                chkAutoApplyChanges.DataBindings.Add("Checked", SearchAndFilterConfiguration, "AutoApplyChanges", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        #region Maintenance Section

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearSearchAndFilterConfigurationBindings();
                }
                catch { }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The three check boxes are stacked at y 3, 26 and 49. The first and third start checked,
        /// which is what shows until a model is bound.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkCaseSensitiveDataFilter = new System.Windows.Forms.CheckBox();
            this.chkAddMetadataToResult = new System.Windows.Forms.CheckBox();
            this.chkAutoApplyChanges = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkCaseSensitiveDataFilter
            // 
            this.chkCaseSensitiveDataFilter.AccessibleName = "chkCaseSensitiveDataFilter";
            this.chkCaseSensitiveDataFilter.AutoSize = true;
            this.chkCaseSensitiveDataFilter.Checked = true;
            this.chkCaseSensitiveDataFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCaseSensitiveDataFilter.Location = new System.Drawing.Point(3, 3);
            this.chkCaseSensitiveDataFilter.Name = "chkCaseSensitiveDataFilter";
            this.chkCaseSensitiveDataFilter.Size = new System.Drawing.Size(174, 17);
            this.chkCaseSensitiveDataFilter.TabIndex = 22;
            this.chkCaseSensitiveDataFilter.Text = "Make data filters case-sensitive";
            this.chkCaseSensitiveDataFilter.UseVisualStyleBackColor = true;
            // 
            // chkAddMetadataToResult
            // 
            this.chkAddMetadataToResult.AccessibleName = "chkAddMetadataToResult";
            this.chkAddMetadataToResult.AutoSize = true;
            this.chkAddMetadataToResult.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkAddMetadataToResult.Location = new System.Drawing.Point(3, 26);
            this.chkAddMetadataToResult.Name = "chkAddMetadataToResult";
            this.chkAddMetadataToResult.Size = new System.Drawing.Size(148, 17);
            this.chkAddMetadataToResult.TabIndex = 23;
            this.chkAddMetadataToResult.Text = "Add metadata to result file";
            this.chkAddMetadataToResult.UseVisualStyleBackColor = true;
            // 
            // chkAutoApplyChanges
            // 
            this.chkAutoApplyChanges.AccessibleName = "chkAutoApplyChanges";
            this.chkAutoApplyChanges.AutoSize = true;
            this.chkAutoApplyChanges.Checked = true;
            this.chkAutoApplyChanges.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoApplyChanges.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkAutoApplyChanges.Location = new System.Drawing.Point(3, 49);
            this.chkAutoApplyChanges.Name = "chkAutoApplyChanges";
            this.chkAutoApplyChanges.Size = new System.Drawing.Size(160, 17);
            this.chkAutoApplyChanges.TabIndex = 24;
            this.chkAutoApplyChanges.Text = "Automatically apply changes";
            this.chkAutoApplyChanges.UseVisualStyleBackColor = true;
            // 
            // SearchAndFilterConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkCaseSensitiveDataFilter);
            this.Controls.Add(this.chkAddMetadataToResult);
            this.Controls.Add(this.chkAutoApplyChanges);
            this.Name = "SearchAndFilterConfigurationControl";
            this.Size = new System.Drawing.Size(575, 291);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
