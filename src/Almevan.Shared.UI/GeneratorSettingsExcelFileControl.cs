/*
 * A WinForms view that shows an Excel-based generator settings model in its controls and turns
 * user actions and model changes into events for a presenter. The constructor registers the view
 * with the presenter, and assigning GeneratorSettings moves the PropertyChanged subscription to
 * the new model and rebinds the controls. The presenter calls UpdateWorksheetList and
 * UpdateColumnIdLists to refill the combo boxes, which are rebound only when their items change. A
 * Refresh click first validates the visible controls and is dropped if that validation changes
 * DisplayFilePath. Dispose unhooks the handlers, clears the bindings and unregisters the view.
 */
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace Almevan.Shared.UI
{
    public partial class GeneratorSettingsExcelFileControl : BaseControl, IGeneratorSettingsExcelFileControlView
    {
        #region Fields
        
        private GeneratorSettingsExcelFileControlPresenter _presenter;
        private BaseGeneratorSettingsExcelModel _generatorSettings;
        /// <summary>
        /// Set by generatorSettings_PropertyChanged when DisplayFilePath changes, and checked by
        /// btnRefresh_Click after it validates the controls.
        /// </summary>
        private bool _refreshCancelled = false;

        #endregion

        #region Constructors

        public GeneratorSettingsExcelFileControl(GeneratorSettingsExcelFileControlPresenter presenter)
        {            
            _presenter = presenter;

            InitializeComponent();

            // The view must be fully initialized before this call, because the presenter may use
            // the controls right away.
            _presenter.RegisterView(this, Almevan.Shared.UI.Resources.Resource.ResourceManager);

            this.txtLimitationMin.KeyDown += textBox_KeyDown;
            this.txtLimitationMax.KeyDown += textBox_KeyDown;
        }

        #endregion

        #region Methods

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves focus to the next control as Tab would, so the value in the
                // limitation box is validated and written to its binding.
                SendKeys.Send("{TAB}");
            }
        }

        private void generatorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DisplayFilePath")
            {
                // During a Refresh click, a file path pushed into the model by validation means
                // the click is not forwarded, because the path itself has just changed.
                _refreshCancelled = true;
            }

            // Mono's bindings follow no PropertyChanged of their object: the controls read the settings again (the worksheet,
            // chosen once its list is filled, too; the column lists are bound when they are filled).
            ReadBindings(panFilePath, cboWorksheet, panGenerate, panRestriction, chkAllowNulls, panSequence);
            // Raised after ReadBindings, so listeners see controls that already show the new
            // values.
            this.OnGeneratorSettings_PropertyChanged(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            this.OnBrowse_Clicked(sender, e);
        }

        private void btnResetSequence_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnResetSequence_Clicked(sender, e);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Cleared before validation so that only a DisplayFilePath change raised during this
            // click can cancel it.
            _refreshCancelled = false;

            this.ValidateChildren(ValidationConstraints.Visible);

            if(!_refreshCancelled)
                this.OnRefresh_Clicked(sender, e);
        }

        #endregion        

        #region Properties        

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public BaseGeneratorSettingsExcelModel GeneratorSettings
        {
            get { return _generatorSettings; }
            set
            {
                if (_generatorSettings != null)
                {
                    // Unhooks from the previous model, so a replaced model no longer updates this
                    // view.
                    _generatorSettings.PropertyChanged -= new PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                }

                _generatorSettings = value;
                ResetGeneratorSettingsBindings();
                // Subscribes only after ResetGeneratorSettingsBindings, so no handler runs against
                // bindings that are half rebuilt.
                _generatorSettings.PropertyChanged += new PropertyChangedEventHandler(generatorSettings_PropertyChanged);
            }
        }

        #endregion

        #region Interface methods

        public void UpdateWorksheetList(List<string> worksheets)
        {
            var existingWorksheets = cboWorksheet.DataSource as List<KeyValuePair<string, string>>;
            // Each sheet name becomes both the shown text and the bound value, for example "Data"
            // gives ("Data","Data"). A null list gives an empty list.
            var newWorksheets = worksheets == null ? new List<KeyValuePair<string, string>>() : worksheets.Select(p => new KeyValuePair<string, string>(p, p)).ToList();

            // KeyValuePair equality compares both key and value in order. If ["A","B"] is already
            // shown and ["A","B"] arrives, the combo keeps its binding and selection. On the first
            // call the DataSource is not yet a list, so the binding is always created.
            if (existingWorksheets == null
                || !(existingWorksheets.SequenceEqual(newWorksheets)))
            {
                // The old binding is removed before the items change. The new binding is added
                // after DataSource is set, so it reads WorksheetName against the new items.
                cboWorksheet.DataBindings.Clear();
                cboWorksheet.DisplayMember = "Key";
                cboWorksheet.ValueMember = "Value";
                cboWorksheet.DataSource = newWorksheets;
                cboWorksheet.DataBindings.Add(new Binding("SelectedValue", GeneratorSettings, "WorksheetName", false, DataSourceUpdateMode.OnPropertyChanged) { DataSourceNullValue = null });
            }
        }

        public void UpdateColumnIdLists(List<KeyValuePair<string, int>> columns)
        {
            // A null list is treated as no columns, so both combo boxes get an empty list.
            columns = columns == null ? new List<KeyValuePair<string, int>>() : columns;

            // Only these two model types bind columns. Any other model type leaves the column
            // combos as they are.
            if (GeneratorSettings is GeneratorSettingsExcelFileModel)
            {
                var existingColumns = cboColumnId.DataSource as List<KeyValuePair<string, int>>;

                if (AreEqual(columns, existingColumns))
                {
                    return;
                }

                // Clears all three column combos, so the combos that this model type does not use
                // are left unbound.
                ClearColumnDataBindings();
                cboColumnId.DisplayMember = "Key";
                cboColumnId.ValueMember = "Value";
                cboColumnId.DataSource = columns;
                cboColumnId.DataBindings.Add("SelectedValue", GeneratorSettings, "ColumnId", false, DataSourceUpdateMode.OnPropertyChanged);
            }
            else if (GeneratorSettings is GeneratorSettingsMappingFileModel)
            {
                var existingColumns = cboKeyColumn.DataSource as List<KeyValuePair<string, int>>;

                // Equality is checked only against the key combo. The value combo is always
                // refilled together with it.
                if (AreEqual(columns, existingColumns))
                {
                    return;
                }

                ClearColumnDataBindings();
                cboKeyColumn.DisplayMember = "Key";
                cboKeyColumn.ValueMember = "Value";
                cboKeyColumn.DataSource = columns;
                cboKeyColumn.DataBindings.Add("SelectedValue", GeneratorSettings, "ColumnIdKey", false, DataSourceUpdateMode.OnPropertyChanged);

                cboValueColumn.DisplayMember = "Key";
                cboValueColumn.ValueMember = "Value";
                // A separate copy of the list is used. In WinForms, two controls bound to the same
                // list share one position, and selecting a key column would then also move the
                // value column.
                cboValueColumn.DataSource = columns.ToList();
                cboValueColumn.DataBindings.Add("SelectedValue", GeneratorSettings, "ColumnIdValue", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        public void ResetBinding()
        {
            ResetGeneratorSettingsBindings();
        }

        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each raiser does nothing when no handler is attached.
            if (GeneratorSettings_PropertyChanged != null)
            {
                GeneratorSettings_PropertyChanged(sender, e);
            }
        }

        public event EventHandler<EventArgs> Browse_Clicked;
        protected void OnBrowse_Clicked(object sender, EventArgs e)
        {
            if (Browse_Clicked != null)
            {
                Browse_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> ResetSequence_Clicked;
        protected void OnResetSequence_Clicked(object sender, EventArgs e)
        {
            if (ResetSequence_Clicked != null)
            {
                ResetSequence_Clicked(sender, e);
            }
        }

        public event EventHandler<EventArgs> Refresh_Clicked;
        protected void OnRefresh_Clicked(object sender, EventArgs e)
        {
            if (Refresh_Clicked != null)
            {
                Refresh_Clicked(sender, e);
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Called from Dispose. Besides removing every binding, it drops the validation constraints
        /// of the four range text boxes.
        /// </summary>
        private void ClearGeneratorSettingsBindings()
        {
            txtFilePath.DataBindings.Clear();
            cboWorksheet.DataBindings.Clear();
            cboColumnId.DataBindings.Clear();
            cboKeyColumn.DataBindings.Clear();
            cboValueColumn.DataBindings.Clear();
            txtMinRow.DataBindings.Clear();
            txtMaxRow.DataBindings.Clear();
            rdbRandomly.DataBindings.Clear();
            rdbSequentially.DataBindings.Clear();
            chkUseLimitation.DataBindings.Clear();
            txtLimitationMin.DataBindings.Clear();
            txtLimitationMax.DataBindings.Clear();
            chkAllowNulls.DataBindings.Clear();
            panSequence.DataBindings.Clear();
            rdbIsSequenceNew.DataBindings.Clear();
            rdbIsSequenceContinue.DataBindings.Clear();
            panPreviousValue.DataBindings.Clear();
            panIsSequenceNew.DataBindings.Clear();
            panIsSequenceContinue.DataBindings.Clear();

            txtMinRow.ValidationConstraint = null;
            txtMaxRow.ValidationConstraint = null;
            txtLimitationMin.ValidationConstraint = null;
            txtLimitationMax.ValidationConstraint = null;
        }

        private void ClearColumnDataBindings()
        {
            cboColumnId.DataBindings.Clear();
            cboKeyColumn.DataBindings.Clear();
            cboValueColumn.DataBindings.Clear();
        }

        private bool AreEqual(List<KeyValuePair<string, int>> columns, List<KeyValuePair<string, int>> existingColumns)
        {
            // Returns false when no list is bound yet. For example, a null existing list and an
            // empty new list are not equal, so an empty list is still bound on the first call.
            return existingColumns != null && existingColumns.SequenceEqual(columns);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Empty catch: a failure during unhooking is not rethrown, so components.Dispose
                // and base.Dispose still run.
                try
                {
                    this.txtLimitationMin.KeyDown -= textBox_KeyDown;
                    this.txtLimitationMax.KeyDown -= textBox_KeyDown;

                    btnBrowse.Click -= new EventHandler(btnBrowse_Click);
                    btnResetSequence.LinkClicked -= btnResetSequence_LinkClicked;
                    btnRefresh.Click -= new EventHandler(btnRefresh_Click);

                    ClearGeneratorSettingsBindings();

                    if(_generatorSettings != null)
                    {
                        // Removing a new delegate instance works because delegate equality
                        // compares the target and the method.
                        _generatorSettings.PropertyChanged -= new PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }                    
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
    }
}
