/*
 * A WinForms control that edits an SQL query task model: wait ranges before and after a run, the
 * connection and query, and log file settings. The constructor builds the controls, fills the
 * encoding list and then registers with the presenter. Assigning the model moves its
 * PropertyChanged subscription and rebuilds every data binding, including bindings on an
 * SQLQueryControl hosted in panMain if one is there at that moment. Model changes are passed on to
 * subscribers through SQLQueryTaskDetail_PropertyChanged, and browse clicks through
 * BrowseLogsFilePath_Clicked. Dispose removes the bindings, the handlers and the presenter
 * registration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    public partial class SQLQueryTaskDetailControl : BaseControl, ISQLQueryTaskDetailControlView
    {
        #region - Members -
        /// <summary>
        /// Presenter that receives this view in the constructor and is released through
        /// UnregisterView in Dispose.
        /// </summary>
        private SQLQueryTaskDetailControlPresenter _presenter;
        private SQLQueryTaskDetailModel _sQLQueryTaskDetail;
        #endregion

        #region - Construction -
        /// <summary>
        /// InitializeComponent must run before InitializeDisplay, because it creates cboEncoding.
        /// RegisterView comes last, so the presenter gets a view whose controls already exist.
        /// </summary>
        public SQLQueryTaskDetailControl(SQLQueryTaskDetailControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Shared.Resources.Resource.ResourceManager);
        }
        #endregion

        #region - Public Events -
        /// <summary>
        /// Raised after each model property change, once the hosted query control and the log panel
        /// have reread their bindings.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> SQLQueryTaskDetail_PropertyChanged;
        public event EventHandler<EventArgs> BrowseLogsFilePath_Clicked;
        #endregion

        #region - Accessors -
        public SQLQueryTaskDetailModel SQLQueryTaskDetail
        {
            get { return _sQLQueryTaskDetail; }
            // The old model is unhooked before it is replaced, so it no longer drives this view.
            // Bindings are rebuilt before the new model is hooked. Assigning null clears all
            // bindings and leaves no subscription in place.
            set
            {
                if (_sQLQueryTaskDetail != null)
                    _sQLQueryTaskDetail.PropertyChanged -= sQLQueryTaskDetail_PropertyChanged;

                _sQLQueryTaskDetail = value;
                ResetSQLQueryTaskDetailBindings();

                if (_sQLQueryTaskDetail != null)
                    _sQLQueryTaskDetail.PropertyChanged += sQLQueryTaskDetail_PropertyChanged;
            }
        }
        #endregion

        #region - View Interface Methods -

        /// <summary>
        /// Navigation is handed to NavigationManager with this control as host. The returned
        /// presenter belongs to the caller.
        /// </summary>
        public SQLQueryControlPresenter ShowSQLQueryControl()
        {
            return NavigationManager.Instance.ShowSQLQueryControl(this);
        }

        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(this.TopForm, data, selectedGenerator, title);
        }

        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(this.TopForm, data);
        }

        /// <summary>
        /// Each current child is disposed and the panel is emptied before the new control is added.
        /// Children are copied to a list first, because disposing a control removes it from its
        /// parent's Controls collection while the loop runs. A control added here gets no model
        /// bindings until SQLQueryTaskDetail is assigned again.
        /// </summary>
        public void AddControl(Control control)
        {
            foreach (Control c in CollectionUtil.GetListFromEnumerator<Control>(panMain.Controls.GetEnumerator()))
                c.Dispose();

            panMain.Controls.Clear();
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                panMain.Controls.Add(control);
            }
        }
        #endregion

        #region - Event Handler -
        private void sQLQueryTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the connection choice, the query and the log file
            // box the model changes are read again.
            ReadBindings(GetSQLQueryControl(), panLogsFilePath);
            // Subscribers are notified only after the rebinding reads, so they see controls that
            // match the model.
            this.OnSQLQueryTaskDetail_PropertyChanged(sender, e);
        }

        private void btnBrowseLogsFilePath_Click(object sender, EventArgs e)
        {
            this.OnBrowseLogsFilePath_Clicked(sender, e);
        }

        /// <summary>
        /// Pressing Enter with non-empty text adds that text as an encoding if it is not listed,
        /// and selects it. For example, typing "Latin1" inserts the entry ("LATIN1", "latin1").
        /// </summary>
        private void cboEncoding_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return && !String.IsNullOrEmpty(cboEncoding.Text))
                {
                    AddAndSelectCustomEncoding(cboEncoding.Text);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// The combo is not data-bound, so this handler is the only path from the selected encoding
        /// to the model. If the selected value is not a string, null is written.
        /// </summary>
        private void cboEncoding_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (SQLQueryTaskDetail != null)
                {
                    SQLQueryTaskDetail.LogsFileEncoding = cboEncoding.SelectedValue as string;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region - Event Subscribers -
        /// <summary>
        /// Does nothing when no one has subscribed.
        /// </summary>
        protected void OnSQLQueryTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.SQLQueryTaskDetail_PropertyChanged != null)
                this.SQLQueryTaskDetail_PropertyChanged(sender, e);
        }

        protected void OnBrowseLogsFilePath_Clicked(object sender, EventArgs e)
        {
            if (this.BrowseLogsFilePath_Clicked != null)
                this.BrowseLogsFilePath_Clicked(sender, e);
        }
        #endregion

        #region - Non-Public Methods -
        /// <summary>
        /// Returns the first SQLQueryControl hosted in panMain, or null if panMain holds none.
        /// </summary>
        private SQLQueryControl GetSQLQueryControl()
        {
            return panMain
                .Controls
                .OfType<SQLQueryControl>()
                .FirstOrDefault();
        }

        private void ClearSQLQueryTaskDetailBindings()
        {
            // StopBindings runs on these controls before their binding collections are emptied.
            // The hosted query control is not in this list and is only cleared.
            Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { txtMinWaitBeforeStart, txtMaxWaitBeforeStart, txtMinWaitAfterEnd, txtMaxWaitAfterEnd, chkUseDefaultConnection, chkLogsEnabled, panLogsFilePath, txtLogsFilePath, ckLogFileAppend });
            SQLQueryControl control = GetSQLQueryControl();
            if (control != null)
            {
                control.DataBindings.Clear();
            }

            // binding information
            txtMinWaitBeforeStart.DataBindings.Clear();
            txtMaxWaitBeforeStart.DataBindings.Clear();
            txtMinWaitAfterEnd.DataBindings.Clear();
            txtMaxWaitAfterEnd.DataBindings.Clear();
            chkUseDefaultConnection.DataBindings.Clear();
            chkLogsEnabled.DataBindings.Clear();
            panLogsFilePath.DataBindings.Clear();
            txtLogsFilePath.DataBindings.Clear();
            ckLogFileAppend.DataBindings.Clear();
        }

        /// <summary>
        /// Every binding is removed first, so assigning the model again never adds duplicate
        /// bindings to the same property.
        /// </summary>
        private void ResetSQLQueryTaskDetailBindings()
        {
            ClearSQLQueryTaskDetailBindings();

            if (SQLQueryTaskDetail != null)
            {
                SQLQueryControl control = GetSQLQueryControl();
                if (control != null)
                {
                    // The connection name and the query are two-way and are written to the model
                    // as they change. The read-only and connection-enabled states flow only from
                    // the model.
                    control.DataBindings.Add("DatabaseConnectionName", SQLQueryTaskDetail, "DatabaseConnectionName", false, DataSourceUpdateMode.OnPropertyChanged);
                    control.DataBindings.Add("Query", SQLQueryTaskDetail, "Query", false, DataSourceUpdateMode.OnPropertyChanged);
                    control.DataBindings.Add("ReadOnly", SQLQueryTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                    // ConnectionEnabled is driven from UseDefaultConnection through NegateBinding
                    // and is never written back.
                    control.DataBindings.Add(new NegateBinding("ConnectionEnabled", SQLQueryTaskDetail, "UseDefaultConnection", DataSourceUpdateMode.Never));
                }

                // binding information
                txtMinWaitBeforeStart.DataBindings.Add("Text", SQLQueryTaskDetail, "MinWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitBeforeStart.DataBindings.Add("Text", SQLQueryTaskDetail, "MaxWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged);
                txtMinWaitAfterEnd.DataBindings.Add("Text", SQLQueryTaskDetail, "MinWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged);
                txtMaxWaitAfterEnd.DataBindings.Add("Text", SQLQueryTaskDetail, "MaxWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged);
                chkUseDefaultConnection.DataBindings.Add("Checked", SQLQueryTaskDetail, "UseDefaultConnection", false, DataSourceUpdateMode.OnPropertyChanged);
                chkLogsEnabled.DataBindings.Add("Checked", SQLQueryTaskDetail, "LogsEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
                // The log path panel shows or hides as LogsEnabled changes and never writes to the
                // model.
                panLogsFilePath.DataBindings.Add("Visible", SQLQueryTaskDetail, "LogsEnabled", false, DataSourceUpdateMode.Never);
                txtLogsFilePath.DataBindings.Add("Text", SQLQueryTaskDetail, "LogsFilePath", false, DataSourceUpdateMode.OnPropertyChanged);
                ckLogFileAppend.DataBindings.Add("Checked", SQLQueryTaskDetail, "LogsFileAppend", false, DataSourceUpdateMode.OnPropertyChanged);

                // All read-only and enabled flags come from IsReadOnly one way, so the user cannot
                // edit a read-only task.
                txtMinWaitBeforeStart.DataBindings.Add("ReadOnly", SQLQueryTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                txtMaxWaitBeforeStart.DataBindings.Add("ReadOnly", SQLQueryTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                txtMinWaitAfterEnd.DataBindings.Add("ReadOnly", SQLQueryTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                txtMaxWaitAfterEnd.DataBindings.Add("ReadOnly", SQLQueryTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                chkUseDefaultConnection.DataBindings.Add(new NegateBinding("Enabled", SQLQueryTaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                chkLogsEnabled.DataBindings.Add(new NegateBinding("Enabled", SQLQueryTaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
                txtLogsFilePath.DataBindings.Add("ReadOnly", SQLQueryTaskDetail, "IsReadOnly", false, DataSourceUpdateMode.Never);
                // A null or empty encoding in the model falls back to "windows-1252". Selecting it
                // can raise SelectedValueChanged, and that handler writes the selected value back
                // into LogsFileEncoding.
                AddAndSelectCustomEncoding(!String.IsNullOrEmpty(SQLQueryTaskDetail.LogsFileEncoding) ? SQLQueryTaskDetail.LogsFileEncoding : "windows-1252");
            }
        }

        private void InitializeDisplay()
        {
            try
            {
                // DropDown style lets the user type an encoding name that is not in the list.
                cboEncoding.DropDownStyle = ComboBoxStyle.DropDown;
                cboEncoding.DisplayMember = "Key";
                cboEncoding.ValueMember = "Value";
                // A BindingList is used so that entries inserted later by
                // AddAndSelectCustomEncoding show up in the combo at once.
                cboEncoding.DataSource = new BindingList<KeyValuePair<string, string>>(EncodingUtil.GetEncodingList(false, true));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void AddAndSelectCustomEncoding(string encoding)
        {
            try
            {
                BindingList<KeyValuePair<string, string>> list = cboEncoding.DataSource as BindingList<KeyValuePair<string, string>>;
                // Matching on Value ignores case, so "UTF-8" finds an entry whose value is
                // "utf-8". On no match, FirstOrDefault returns the default struct with a null key
                // and value, and the next check detects that case.
                KeyValuePair<string, string> pair = list.FirstOrDefault(x => x.Value.Equals(encoding, StringComparison.InvariantCultureIgnoreCase));
                if (pair.Equals(default(KeyValuePair<string, string>)))
                {
                    // A new entry gets an upper-case display key and a lower-case value. It is
                    // inserted at the top of the list.
                    pair = new KeyValuePair<string, string>(encoding.ToUpper(), encoding.ToLower());
                    list.Insert(0, pair);
                }

                // Setting SelectedItem to the matched or new pair selects it, which can raise
                // SelectedValueChanged.
                cboEncoding.SelectedItem = pair;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Teardown reverses the constructor and the model setter: bindings, the designer-wired
        /// handlers, the model subscription and the presenter registration are all removed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearSQLQueryTaskDetailBindings();
                    btnBrowseLogsFilePath.Click -= new System.EventHandler(this.btnBrowseLogsFilePath_Click);
                    cboEncoding.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.cboEncoding_KeyUp);
                    cboEncoding.SelectedValueChanged -= new System.EventHandler(this.cboEncoding_SelectedValueChanged);

                    if (_sQLQueryTaskDetail != null)
                        _sQLQueryTaskDetail.PropertyChanged -= sQLQueryTaskDetail_PropertyChanged;

                    if (_presenter != null)
                        _presenter.UnregisterView();
                }
                catch
                {
                }
                // Any exception thrown in the teardown above is swallowed, so components and the
                // base class are still disposed.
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
