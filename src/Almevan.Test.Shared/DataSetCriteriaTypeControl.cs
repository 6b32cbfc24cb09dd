/*
 * A Windows Forms view that lets the user pick a task path, an iteration and a column, row and
 * table, all bound two-way to a DataSetCriteriaTypeModel. The constructor keeps the presenter,
 * builds the designer controls, fills the combo boxes with default numeric lists and then
 * registers itself with the presenter. Assigning DataSetCriteriaType moves the PropertyChanged
 * subscription from the old model to the new one and rebuilds the bindings. Model changes and
 * browse clicks are raised again as this view's public events. Dispose removes the bindings,
 * detaches the click handler and unregisters from the presenter.
 */
#region References

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;
using Almevan.Shared.UI.Presentation;

#endregion

namespace Almevan.Test.Shared
{
    /// <summary>
    /// MVP root view of DataSet selection.
    /// </summary>
    [CLSCompliant(false)]
    public partial class DataSetCriteriaTypeControl : BaseControl, IDataSetCriteriaTypeControlView
    {
        #region Members

        /// <summary>
        /// Kept for the view's lifetime so that Dispose can call UnregisterView on it.
        /// </summary>
        private DataSetCriteriaTypeControlPresenter _presenter;
        /// <summary>
        /// The currently bound model. While it is null no bindings exist, and the controls keep
        /// whatever Enabled state they last had.
        /// </summary>
        private DataSetCriteriaTypeModel _dataSetCriteriaType;

        #endregion

        #region Events

        /// <summary>
        /// Event fired when the data contained in the <see cref="DataSetCriteriaTypeModel"/> changes.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> DataSetCriteriaType_PropertyChanged;

        /// <summary>
        /// Event fired when the user press on the browse button.
        /// </summary>
        public event EventHandler<EventArgs> BrowseTask_Clicked;

        #endregion

        #region Methods

        #region Constructor

        ///<summary>
        /// Create a new control
        ///</summary>
        public DataSetCriteriaTypeControl(DataSetCriteriaTypeControlPresenter presenter) : base()
        {
            _presenter = presenter;

            // Must run before InitializeDisplay, which sets data sources on the combo boxes this
            // call creates.
            InitializeComponent();

            InitializeDisplay();

            // Registration comes last so the presenter receives a view whose controls and default
            // lists already exist.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Called when the <see cref="DataSetCriteriaTypeModel"/> is changed.
        /// </summary>
        /// <param name="sender">see <see cref="PropertyChangedEventHandler"/></param>
        /// <param name="e">see <see cref="PropertyChangedEventHandler"/></param>
        void dataSetCriteriaType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the model as sender, not this control, so subscribers can tell which model
            // raised the change.
            OnDataSetCriteriaType_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Called when the browse button is pressed.
        /// </summary>
        /// <param name="sender">see <see cref="EventHandler"/></param>
        /// <param name="e">see <see cref="EventHandler"/></param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The public event is raised with this control as sender and no arguments.
            OnBrowseTask_Clicked(EventArgs.Empty);
        }

        #endregion

        #region IDataSetCriteriaTypeControlView Members

        /// <summary>
        /// Gets or sets the DataSetCriteriaType that is binded to the fields.
        /// </summary>
        public DataSetCriteriaTypeModel DataSetCriteriaType
        {
            get { return _dataSetCriteriaType; }
            set
            {
                // Detaching the old model first stops it from raising events through this view
                // after it has been replaced.
                if (_dataSetCriteriaType != null)
                {
                    _dataSetCriteriaType.PropertyChanged -= dataSetCriteriaType_PropertyChanged;
                }

                _dataSetCriteriaType = value;

                // Bindings are rebuilt before the new subscription, so binding setup cannot
                // trigger the forwarded event through this view.
                ResetDataSetCriteriaTypeBindings();

                if (_dataSetCriteriaType != null)
                {
                    _dataSetCriteriaType.PropertyChanged += dataSetCriteriaType_PropertyChanged;
                }
            }
        }
        
        /// <summary>
        /// Sets all the available columns.
        /// </summary>
        public List<string> Columns
        {
            set
            {
                // With no columns, the list falls back to "0" through "10" with no blank entry,
                // which matches the list InitializeDisplay sets up.
                if (value.IsNullOrEmpty())
                {
                    cboColumn.DataSource = CreateStringKVPs(0, 10, false); //Default when no dataset
                }
                else
                {
                    // Each name serves as both key and value, so the "Key" display member and the
                    // "Value" value member both show the name. ToList is needed because a ComboBox
                    // DataSource must be a list, not a lazy sequence.
                    cboColumn.DataSource = value.Select(entry => new KeyValuePair<string, string>(entry, entry)).ToList();
                }
            }
        }

        /// <summary>
        /// Sets all the available tables.
        /// </summary>
        public List<string> Tables
        {
            set
            {
                if (value.IsNullOrEmpty())
                {
                    // Unlike the column default, the table default starts with a blank entry,
                    // giving "", "0" through "10".
                    cboTable.DataSource = CreateStringKVPs(0, 10, true); //Default when no dataset
                }
                else
                {
                    cboTable.DataSource = value.Select(entry => new KeyValuePair<string, string>(entry, entry)).ToList();
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows the select task dialog.
        /// </summary>
        /// <param name="data">see <see cref="SelectTaskModel"/></param>
        /// <returns>see <see cref="SelectTaskPresenter"/></returns>
        public SelectTaskPresenter ShowSelectTask(SelectTaskModel data)
        {
            // Hands the work to the NavigationManager singleton, passing TopForm and the data, and
            // returns the presenter it yields.
            return NavigationManager.Instance.ShowSelectTask(TopForm, data);
        }

        #region On Event methods

        /// <summary>
        /// Called when the <see cref="DataSetCriteriaTypeModel"/> is changed.
        /// </summary>
        /// <param name="sender">see <see cref="PropertyChangedEventHandler"/></param>
        /// <param name="e">see <see cref="PropertyChangedEventHandler"/></param>
        protected void OnDataSetCriteriaType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null delegate means no one has subscribed, and invoking it would throw.
            if (DataSetCriteriaType_PropertyChanged != null)
            {
                DataSetCriteriaType_PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Called when the browse buttons is pressed.
        /// </summary>
        protected void OnBrowseTask_Clicked(EventArgs e)
        {
            if (BrowseTask_Clicked != null)
            {
                BrowseTask_Clicked(this, e);
            }
        }

        #endregion

        #endregion

        #region Display Methods

        private void InitializeDisplay()
        {
            // DisplayMember and ValueMember are set before DataSource so the list binds using the
            // pair's Key and Value. The iteration list is "" plus "1" through "10", which is 11
            // entries.
            cboTaskIteration.DisplayMember = "Key";
            cboTaskIteration.ValueMember = "Value";
            cboTaskIteration.DataSource = CreateStringKVPs(1, 10, true);

            cboColumn.DisplayMember = "Key";
            cboColumn.ValueMember = "Value";
            cboColumn.DataSource = CreateStringKVPs(0, 10, false);

            cboRow.DisplayMember = "Key";
            cboRow.ValueMember = "Value";
            // Row gets a blank first entry, so an unset row can be shown: "" plus "0" through
            // "10".
            cboRow.DataSource = CreateStringKVPs(0, 10, true);

            cboTable.DisplayMember = "Key";
            cboTable.ValueMember = "Value";
            cboTable.DataSource = CreateStringKVPs(0, 10, true);
        }

        /// <summary>
        /// Emptying every binding collection before adding new bindings prevents a second binding
        /// on the same "Text" property, which WinForms rejects with an ArgumentException.
        /// </summary>
        private void ClearDataSetCriteriaTypeBindings()
        {
            this.txtTaskPath.DataBindings.Clear();
            this.cboTaskIteration.DataBindings.Clear();
            this.cboColumn.DataBindings.Clear();
            this.cboRow.DataBindings.Clear();
            this.cboTable.DataBindings.Clear();

        }

        private void ResetDataSetCriteriaTypeBindings()
        {
            ClearDataSetCriteriaTypeBindings();

            if (DataSetCriteriaType != null)
            {
                // Each control's Text is bound with formatting off and OnPropertyChanged, so the
                // model updates on every edit or selection rather than on validation.
                this.txtTaskPath.DataBindings.Add("Text", DataSetCriteriaType, "TaskPath", false, DataSourceUpdateMode.OnPropertyChanged);
                this.cboTaskIteration.DataBindings.Add("Text", DataSetCriteriaType, "TaskIteration", false, DataSourceUpdateMode.OnPropertyChanged);
                this.cboColumn.DataBindings.Add("Text", DataSetCriteriaType, "Column", false, DataSourceUpdateMode.OnPropertyChanged);
                this.cboRow.DataBindings.Add("Text", DataSetCriteriaType, "Row", false, DataSourceUpdateMode.OnPropertyChanged);
                this.cboTable.DataBindings.Add("Text", DataSetCriteriaType, "Table", false, DataSourceUpdateMode.OnPropertyChanged);

                // IsReadOnly disables editing and browsing alike. These lines run only for a
                // non-null model.
                this.txtTaskPath.Enabled = !DataSetCriteriaType.IsReadOnly;
                this.btnBrowse.Enabled = !DataSetCriteriaType.IsReadOnly;
                this.cboTaskIteration.Enabled = !DataSetCriteriaType.IsReadOnly;
                this.cboColumn.Enabled = !DataSetCriteriaType.IsReadOnly;
                this.cboRow.Enabled = !DataSetCriteriaType.IsReadOnly;
                this.cboTable.Enabled = !DataSetCriteriaType.IsReadOnly;                
            }
    }

        /// <summary>
        /// Builds string pairs over an inclusive range. For example, (1, 10, true) gives "", then
        /// "1" through "10", which is 11 pairs. If start exceeds end, the list holds only the
        /// optional blank entry.
        /// </summary>
        private static List<KeyValuePair<string, string>> CreateStringKVPs(int start, int end, bool addNullValue)
        { 
            var aboutPairs = new List<KeyValuePair<string, string>>();
            if (addNullValue)
            {
                aboutPairs.Add(new KeyValuePair<string, string>(string.Empty, string.Empty));
            }

            for (int x = start; x <= end; x++)
            {
                aboutPairs.Add(new KeyValuePair<string, string>(x.ToString(), x.ToString()));
            }


            return aboutPairs;
        }


#endregion

        #region IDisposable Members

        /// <summary>    
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Parameter.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed objects are touched only when disposing is true, that is, when Dispose is
            // called explicitly and not from a finalizer.
            if (disposing)
            {
                // The empty catch swallows errors from unbinding and unregistering, so the
                // components and base.Dispose are still released.
                try
                {
                    // Detach the events and Clear binding 
                    ClearDataSetCriteriaTypeBindings();

                    this.btnBrowse.Click -= btnBrowse_Click;

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                // Guarded because the designer code never assigns components.
                if ((components != null))
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
