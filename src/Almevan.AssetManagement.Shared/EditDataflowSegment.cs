/*
 * Edits a dataflow segment in a dialog that binds the name box and type combo directly to the
 * segment object and lists its documents, while each button only raises an event for the presenter
 * to handle. The presenter is registered on the first idle tick after the form loads and
 * unregistered when the form is disposed. InitializeDisplay fills the type combo with key/value
 * pairs, and assigning DataflowSegmentInformation rebinds the controls, so typed edits reach the
 * segment as soon as they are made.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;

namespace Almevan.AssetManagement.Shared
{
    /// <summary>
    /// Dialog editing the information of a dataflow segment: its name, its type and the documents attached to it.
    /// </summary>
    public class EditDataflowSegment : BaseForm, IEditDataflowSegmentView
    {
        #region Fields

        private readonly EditDataflowSegmentPresenter _presenter;
        private DataflowSegmentInformationModel _dataflowSegmentInformation;
        private TableLayoutPanel tlpMain;
        private TextBox txtDisplayName;
        private ComboBox cbxType;
        private ListBox lstDocuments;
        private FlowLayoutPanel flpDocumentActions;
        private System.Windows.Forms.Button btnAddDocument;
        private System.Windows.Forms.Button btnDeleteDocument;
        private System.Windows.Forms.Button btnDeleteDocuments;
        private FlowLayoutPanel flpActions;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        #endregion

        #region Constructors

        public EditDataflowSegment(EditDataflowSegmentPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> AddDocument_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteDocument_Clicked;
        public event EventHandler<EventArgs> DeleteDocuments_Clicked;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Properties

        public DataflowSegmentInformationModel DataflowSegmentInformation
        {
            get { return _dataflowSegmentInformation; }
            set
            {
                // Old bindings are cleared before new ones are added, because WinForms throws if a
                // second binding targets the same control property; clearing also leaves the
                // controls unbound when the new value is null.
                _dataflowSegmentInformation = value;
                txtDisplayName.DataBindings.Clear();
                cbxType.DataBindings.Clear();
                // Both the model and its Segment must be non-null before binding; otherwise the
                // text and type controls stay unbound.
                if (value != null && value.Segment != null)
                {
                    txtDisplayName.DataBindings.Add("Text", value.Segment, "DisplayName", false, DataSourceUpdateMode.OnPropertyChanged);
                    // SelectedValue is matched against the ValueMember set in InitializeDisplay,
                    // so the segment's Type must hold values from that same key/value list.
                    cbxType.DataBindings.Add("SelectedValue", value.Segment, "Type", false, DataSourceUpdateMode.OnPropertyChanged);
                    lstDocuments.DataSource = value.Documents;
                    lstDocuments.DisplayMember = "DisplayFullName";
                }
            }
        }

        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration waits for Application.Idle, so the presenter starts only once the form
            // has finished loading and pending messages are handled.
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Idle fires after every idle period, so the handler unsubscribes itself first to
            // register the presenter only once.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        public void InitializeDisplay()
        {
            // DisplayMember and ValueMember are set before DataSource, so the items are shown by
            // Key and selected by Value from the first bind.
            cbxType.DisplayMember = "Key";
            cbxType.ValueMember = "Value";
            cbxType.DataSource = DataflowSegmentTypeUtil.GetKVPs();
        }

        public void CloseEditDataflowSegment()
        {
            Close();
        }

        private void InitializeComponent()
        {
            txtDisplayName = new TextBox { Name = "txtDisplayName", Dock = DockStyle.Fill };
            cbxType = new ComboBox { Name = "cbxType", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            lstDocuments = new ListBox { Name = "lstDocuments", Dock = DockStyle.Fill, Height = 120 };
            btnAddDocument = new System.Windows.Forms.Button { Name = "btnAddDocument", Text = "Add...", AutoSize = true };
            btnDeleteDocument = new System.Windows.Forms.Button { Name = "btnDeleteDocument", Text = "Delete", AutoSize = true };
            btnDeleteDocuments = new System.Windows.Forms.Button { Name = "btnDeleteDocuments", Text = "Delete All", AutoSize = true };
            flpDocumentActions = new FlowLayoutPanel { Name = "flpDocumentActions", AutoSize = true, Dock = DockStyle.Fill };
            flpDocumentActions.Controls.AddRange(new Control[] { btnAddDocument, btnDeleteDocument, btnDeleteDocuments });
            tlpMain = new TableLayoutPanel { Name = "tlpMain", Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpMain.Controls.Add(new Label { Text = "Name:", AutoSize = true }, 0, 0);
            tlpMain.Controls.Add(txtDisplayName, 1, 0);
            tlpMain.Controls.Add(new Label { Text = "Type:", AutoSize = true }, 0, 1);
            tlpMain.Controls.Add(cbxType, 1, 1);
            tlpMain.Controls.Add(new Label { Text = "Documents:", AutoSize = true }, 0, 2);
            tlpMain.Controls.Add(lstDocuments, 1, 2);
            tlpMain.Controls.Add(flpDocumentActions, 1, 3);
            btnOk = new System.Windows.Forms.Button { Name = "btnOk", Text = "OK", AutoSize = true };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", AutoSize = true };
            flpActions = new FlowLayoutPanel { Name = "flpActions", Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            flpActions.Controls.AddRange(new Control[] { btnCancel, btnOk });
            btnAddDocument.Click += (sender, e) => AddDocument_Clicked?.Invoke(this, e);
            btnDeleteDocument.Click += (sender, e) =>
            {
                if (lstDocuments.SelectedItem != null)
                {
                    DeleteDocument_Clicked?.Invoke(this, new ObjectEventArgs(lstDocuments.SelectedItem));
                }
            };
            btnDeleteDocuments.Click += (sender, e) => DeleteDocuments_Clicked?.Invoke(this, e);
            btnOk.Click += (sender, e) => Ok_Clicked?.Invoke(this, e);
            btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, e);
            Controls.Add(tlpMain);
            Controls.Add(flpActions);
            Name = "EditDataflowSegment";
            Text = "Dataflow Segment";
            Size = new System.Drawing.Size(480, 340);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are dropped and the presenter detached before base disposal tears down
                // the controls.
                txtDisplayName.DataBindings.Clear();
                cbxType.DataBindings.Clear();
                _presenter?.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
