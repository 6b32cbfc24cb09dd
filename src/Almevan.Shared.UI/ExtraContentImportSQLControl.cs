/*
 * Hosts the SQL source of an extra content import inside the panel panSQL. A query control
 * obtained through the navigation manager is placed in the panel by AddControl. Setting
 * ExtraContentImportSQL rebinds that control's DatabaseConnectionName and Query to the model's
 * DatabaseConnectionName and SQLQuery. Bindings are made only when a SQLQueryControl is already in
 * the panel and a model is set, so the model has to be set again after AddControl for a control
 * added later to be bound.
 */
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// SQL source of the extra content import: an <see cref="SQLQueryControl"/> bound to the import's connection and query.
    /// </summary>
    public class ExtraContentImportSQLControl : BaseControl, IExtraContentImportSQLControlView
    {
        #region Member Variables
        private readonly ExtraContentImportSQLControlPresenter _presenter;
        private CustomControlValueGrid _valueGrid;
        private ExtraContentImportSQLModel _extraContentImportSQL;
        private Panel panSQL;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeControls runs before RegisterView so that panSQL exists before the view is
        /// handed to the presenter.
        /// </summary>
        public ExtraContentImportSQLControl(ExtraContentImportSQLControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeControls();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public CustomControlValueGrid ValueGrid
        {
            get { return _valueGrid; }
            set { _valueGrid = value; }
        }

        public ExtraContentImportSQLModel ExtraContentImportSQL
        {
            get
            {
                return _extraContentImportSQL;
            }
            set
            {
                _extraContentImportSQL = value;

                // Clearing before adding keeps a repeated set from binding the same property
                // twice, which DataBindings.Add rejects with an exception.
                ClearAllBinding();
                AddAllBinding();
            }
        }

        #endregion

        #region Methods

        public SQLQueryControlPresenter ShowSQLQueryControl()
        {
            return NavigationManager.Instance.ShowSQLQueryControl(this);
        }

        public void AddControl(Control control)
        {
            // A null control leaves the panel and whatever it hosts unchanged.
            if (control != null)
            {
                // Clear alone does not dispose the removed controls, so they are disposed here
                // first; ToList takes a copy because disposing a child removes it from the
                // collection being enumerated.
                foreach (Control oldControl in panSQL.Controls.Cast<Control>().ToList()) { oldControl.Dispose(); }
                control.Dock = DockStyle.Fill;
                panSQL.Controls.Clear();
                panSQL.Controls.Add(control);
            }
        }

        private SQLQueryControl GetSQLQueryControl()
        {
            // Returns null when the panel holds no SQLQueryControl, for example before AddControl
            // or when a control of another type was added.
            return panSQL.Controls.OfType<SQLQueryControl>().FirstOrDefault();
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
            if (control != null && _extraContentImportSQL != null)
            {
                control.PropertyChangedOnValidation = true;
                // OnPropertyChanged writes each change of the control's property into the model at
                // once rather than waiting for validation; formatting is turned off.
                control.DataBindings.Add("DatabaseConnectionName", _extraContentImportSQL, "DatabaseConnectionName", false, DataSourceUpdateMode.OnPropertyChanged);
                control.DataBindings.Add("Query", _extraContentImportSQL, "SQLQuery", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        private void InitializeControls()
        {
            panSQL = new Panel { AccessibleName = "panSQL", Dock = DockStyle.Fill, Margin = new Padding(0), Name = "panSQL" };
            AccessibleName = "ExtraContentImportSQLControl";
            BackColor = System.Drawing.Color.White;
            Controls.Add(panSQL);
            Margin = new Padding(0);
            Name = "ExtraContentImportSQLControl";
            Size = new System.Drawing.Size(380, 170);
        }

        #endregion

        /// <summary>
        /// Unregistering from the presenter happens only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && _presenter != null)
                {
                    _presenter.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
