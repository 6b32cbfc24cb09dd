using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Detail of the Schematron selected in the Schematron editor: its id and title.
    /// </summary>
    public class SchematronDetailControl : BaseControl, ISchematronDetailControlView
    {
        #region Private Variables

        private readonly SchematronDetailControlPresenter _presenter;
        private SchematronDetailModel _schematronDetail;
        private TextBox txtId;
        private TextBox txtTitle;

        #endregion

        #region Constructors

        public SchematronDetailControl(SchematronDetailControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Events

        public event EventHandler<PropertyChangingEventArgs> SchematronDetail_PropertyChanging;
        public event EventHandler<PropertyChangedEventArgs> SchematronDetail_PropertyChanged;

        #endregion

        #region Public Properties

        public SchematronDetailModel SchematronDetail
        {
            get { return _schematronDetail; }
            set
            {
                _schematronDetail = value;
                txtId.DataBindings.Clear();
                txtTitle.DataBindings.Clear();

                if (value != null && value.Schematron != null)
                {
                    txtId.DataBindings.Add("Text", value.Schematron, nameof(Schematron.Id), false, DataSourceUpdateMode.OnPropertyChanged);
                    txtTitle.DataBindings.Add("Text", value.Schematron, nameof(Schematron.Title), false, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return txtId.ReadOnly; }
            set
            {
                txtId.ReadOnly = value;
                txtTitle.ReadOnly = value;
            }
        }

        #endregion

        #region Private Methods

        private void txtTitle_TextChanged(object sender, EventArgs e)
        {
            SchematronDetail_PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Schematron.Title)));
        }

        private void InitializeComponent()
        {
            TableLayoutPanel tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Name = "tlpMain" };
            txtId = new TextBox { Dock = DockStyle.Fill, Name = "txtId" };
            txtTitle = new TextBox { Dock = DockStyle.Fill, Name = "txtTitle" };
            tlpMain.Controls.Add(new Label { Text = "Id", AutoSize = true }, 0, 0);
            tlpMain.Controls.Add(txtId, 1, 0);
            tlpMain.Controls.Add(new Label { Text = "Title", AutoSize = true }, 0, 1);
            tlpMain.Controls.Add(txtTitle, 1, 1);
            txtTitle.TextChanged += txtTitle_TextChanged;
            Controls.Add(tlpMain);
            Name = "SchematronDetailControl";
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                txtTitle.TextChanged -= txtTitle_TextChanged;
                _presenter?.UnregisterView();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
