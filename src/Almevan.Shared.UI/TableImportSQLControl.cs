/*
 * A view that registers itself with its presenter on construction and hosts one child control in
 * panSQL. Setting TableImportSQL rebinds the hosted SQLQueryControl's DatabaseConnectionName and
 * Query to the model's DatabaseConnectionName and SQLQuery. This means the SQL control must
 * already be added for the bindings to be made. Dispose unregisters the view from the presenter.
 */
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using System;
using Almevan.Shared.UI.Resources;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public partial class TableImportSQLControl : BaseControl, ITableImportSQLControlView
    {
        private TableImportSQLControlPresenter _presenter;

        private TableModel _table;
        private TableImportSQLModel _tableImportSQL;

        public TableImportSQLControl(TableImportSQLControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            // This call comes after InitializeComponent, so panSQL already exists when the
            // presenter gets the view.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        public TableModel Table
        {
            get { return _table; }
            set { _table = value; }
        }

        public TableImportSQLModel TableImportSQL
        {
            get { return _tableImportSQL; }
            set
            {
                _tableImportSQL = value;

                // The old bindings are cleared first because adding a second binding to the same
                // control property throws.
                ClearAllBinding();
                AddAllBinding();
            }
        }

        public SQLQueryControlPresenter ShowSQLQueryControl()
        {
            // The NavigationManager singleton is given this control and returns the presenter it
            // produces.
            return NavigationManager.Instance.ShowSQLQueryControl(this);
        }
        public void AddControl(Control control)
        {
            // A null control is ignored, and the current child stays.
            if (control != null)
            {
                // The children are copied to a list because disposing a child removes it from
                // panSQL.Controls.
                foreach (Control oldControl in CollectionUtil.GetListFromEnumerator<Control>(panSQL.Controls.GetEnumerator())) { oldControl.Dispose(); }
                control.Dock = DockStyle.Fill;
                panSQL.Controls.Clear();
                panSQL.Controls.Add(control);
            }
        }

        SQLQueryControl GetSQLQueryControl()
        {
            // Returns the first SQLQueryControl among panSQL's direct children, or null if there
            // is none.
            var controls = CollectionUtil.GetListFromEnumerator<Control>(panSQL.Controls.GetEnumerator()).Where(c => c is SQLQueryControl);
            if (controls.Count() > 0)
            {
                return (SQLQueryControl)controls.First();
            }
            else
                return null;
        }
        private void ClearAllBinding()
        {
            var control = GetSQLQueryControl();
            if (control != null)
            {
                control.DataBindings.Clear();
            }
        }

        private void AddAllBinding()
        {
            var control = GetSQLQueryControl();
            if (control != null)
            {
                control.PropertyChangedOnValidation = true;
                // Formatting is off, and OnPropertyChanged writes each change to the model right
                // away instead of waiting for validation.
                control.DataBindings.Add("DatabaseConnectionName", _tableImportSQL, "DatabaseConnectionName", false, DataSourceUpdateMode.OnPropertyChanged);
                control.DataBindings.Add("Query", _tableImportSQL, "SQLQuery", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_presenter != null)
                    {
                        // The view is unregistered before the control's own components are
                        // disposed.
                        _presenter.UnregisterView();
                    }
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
