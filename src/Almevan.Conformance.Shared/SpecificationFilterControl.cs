/*
 * Hosts a WinForms filter panel that serves as the view for a SpecificationFilterControlPresenter.
 * The constructor stores the presenter, builds the designer controls and then registers itself
 * with the presenter. After that, the view's properties read and write controls directly, and the
 * Apply button click is re-raised as the Apply_Clicked event. Element controls for each filter
 * type are placed into matching tabs. The three option checkboxes are data-bound to whichever
 * SimpleSpecificationFilterModel is assigned. Dispose unhooks the click handler and unregisters
 * from the presenter.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared.HL7;
using Almevan.Shared.UI;
using System;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Resources;

namespace Almevan.Conformance.Shared
{
    public partial class SpecificationFilterControl : BaseControl, ISpecificationFilterControlView
    {
        #region Dependency Injections

        /// <summary>
        /// Assigned once in the constructor and released again through UnregisterView in Dispose.
        /// </summary>
        private SpecificationFilterControlPresenter _presenter;

        #endregion

        #region Variables Declaration

        /// <summary>
        /// Backing store for SpecificationFilter and the data source of the three checkbox
        /// bindings.
        /// </summary>
        private SimpleSpecificationFilterModel _specificationFilter;

        public event EventHandler<EventArgs> Apply_Clicked;

        #endregion

        public SpecificationFilterControl(SpecificationFilterControlPresenter presenter)
        {
            _presenter = presenter;

            // Runs before RegisterView, so anything the presenter sets on this view during
            // registration finds the controls already created.
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #region Events

        private void btnApply_Click(object sender, EventArgs e)
        {
            OnApply_Clicked(sender, e);
        }

        #endregion

        #region Property

        /// <summary>
        /// Write-only, because the view never needs to report the button state back.
        /// </summary>
        public bool ApplyEnabled
        {
            set
            {
                btnApply.Enabled = value;
            }
        }

        public bool ExportOptionsEnabled
        {
            get
            {
                return panExportOptions.Visible;
            }
            set
            {
                panExportOptions.Visible = value;
            }
        }

        public bool ImportModeEnabled
        {
            get
            {
                return panImportMode.Visible;
            }
            set
            {
                panImportMode.Visible = value;
            }
        }

        public SimpleSpecificationFilterModel SpecificationFilter
        {
            get
            {
                return _specificationFilter;
            }
            set
            {
                _specificationFilter = value;

                ResetDataBindings();
            }
        }

        public SpecificationFilterType SelectedFilterType
        {
            get
            {
                // The tab order must follow the enum values: tab index 0 maps to the
                // SpecificationFilterType member whose value is 0, and so on.
                return (SpecificationFilterType)tabFilters.SelectedIndex;
            }
            set
            {
                tabFilters.SelectedIndex = (int)value;
            }
        }

        public bool ExportDescription
        {
            get
            {
                return chkExportOptions_ExportDescription.Checked;
            }
            set
            {
                chkExportOptions_ExportDescription.Checked = value;
            }
        }

        public ImportElementMode ImportMode
        {
            get
            {
                // ReplaceAll is checked first and KeepAll second; if neither radio is checked,
                // ImportMissing is returned as the fallback.
                if (rdbImportMode_ReplaceAll.Checked) return ImportElementMode.ReplaceAll;
                if (rdbImportMode_KeepAll.Checked) return ImportElementMode.KeepAll;

                return ImportElementMode.ImportMissing;
            }
            set
            {
                if (value == ImportElementMode.ReplaceAll)
                {
                    rdbImportMode_ReplaceAll.Checked = true;
                }
                else if (value == ImportElementMode.KeepAll)
                {
                    rdbImportMode_KeepAll.Checked = true;
                }
                else
                {
                    rdbImportMode_ImportMissing.Checked = true;
                }
            }
        }

        public string ImportMode_ImportMissingText
        {
            set
            {
                lblImportMode_ImportMissing.Text = value;
            }
        }

        public string ImportMode_ReplaceAllText
        {
            set
            {
                lblImportMode_ReplaceAll.Text = value;
            }
        }

        public string ImportMode_KeepAllText
        {
            set
            {
                lblImportMode_KeepAll.Text = value;
            }
        }

        #endregion

        #region Methodes

        public virtual SpecificationFilterElementControlPresenter ShowSpecificationFilterElementControl(SpecificationFilterType specificationFilterType)
        {
            // Delegates to the NavigationManager singleton, passing this control as the host, and
            // returns the presenter it creates. The method is virtual so a subclass can supply a
            // different element control.
            return NavigationManager.Instance.ShowSpecificationFilterElementControl(this, specificationFilterType);
        }

        public void SetFilterElementVisibility(SpecificationFilterType type, bool visible)
        {
            // A filter type with no matching tab is ignored.
            switch (type)
            {
                case SpecificationFilterType.Message:

                    tabTriggerEvents.Displayed = visible;

                    break;

                case SpecificationFilterType.Segment:

                    tabSegments.Displayed = visible;

                    break;

                case SpecificationFilterType.DataType:

                    tabDataTypes.Displayed = visible;

                    break;

                case SpecificationFilterType.Table:

                    tabTables.Displayed = visible;

                    break;

                default:

                    break;
            }
        }

        public void AddElementControl(Control control, SpecificationFilterType specificationFilterType)
        {
            // The control is docked even for an unmatched filter type, although in that case it is
            // never added to any tab.
            control.Dock = DockStyle.Fill;

            switch (specificationFilterType)
            {
                case SpecificationFilterType.Message:

                    // Clearing first keeps at most one element control per tab. Clear only
                    // detaches the previous control; disposing it is left to whoever owns it.
                    tabTriggerEvents.Controls.Clear();
                    tabTriggerEvents.Controls.Add(control);

                    break;

                case SpecificationFilterType.Segment:

                    tabSegments.Controls.Clear();
                    tabSegments.Controls.Add(control);

                    break;

                case SpecificationFilterType.DataType:

                    tabDataTypes.Controls.Clear();
                    tabDataTypes.Controls.Add(control);

                    break;

                case SpecificationFilterType.Table:

                    tabTables.Controls.Clear();
                    tabTables.Controls.Add(control);

                    break;

                default:

                    break;
            }
        }

        protected void OnApply_Clicked(object sender, EventArgs e)
        {
            // With no subscribers the event is null, so it is invoked only when at least one
            // handler exists. The original sender, normally the Apply button, is passed through.
            if (Apply_Clicked != null) Apply_Clicked(sender, e);
        }

        private void ClearDataBindings()
        {
            chkExcludeIgnoredElements.DataBindings.Clear();
            chkIncludeComponentsAndSubComponentsInSegmentTable.DataBindings.Clear();
            chkAppendExtraContentColumnsToMainGrid.DataBindings.Clear();
        }

        /// <summary>
        /// Runs each time SpecificationFilter is assigned, which moves the checkboxes onto the new
        /// model object.
        /// </summary>
        private void ResetDataBindings()
        {
            // WinForms rejects a second binding to the same "Checked" property, so the old
            // bindings must be removed before new ones are added.
            ClearDataBindings();

            // OnPropertyChanged writes each tick into the model straight away instead of waiting
            // for validation.
            chkExcludeIgnoredElements.DataBindings.Add("Checked", SpecificationFilter, "ExcludeIgnoredElements", false, DataSourceUpdateMode.OnPropertyChanged);
            chkIncludeComponentsAndSubComponentsInSegmentTable.DataBindings.Add("Checked", SpecificationFilter, "IncludeComponentsAndSubComponentsInSegmentTable", false, DataSourceUpdateMode.OnPropertyChanged);
            chkAppendExtraContentColumnsToMainGrid.DataBindings.Add("Checked", SpecificationFilter, "AppendExtraContentColumnsToMainGrid", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion

        #region Clean UP

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // If unhooking the handler or unregistering from the presenter throws, the
                // exception is swallowed, so the designer components and the base class are still
                // disposed.
                try
                {
                    btnApply.Click -= new System.EventHandler(this.btnApply_Click);

                    if (_presenter != null)
                        _presenter.UnregisterView();
                }
                catch
                { }

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
