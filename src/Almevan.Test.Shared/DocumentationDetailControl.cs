/*
 * Lists the documents of the element in its model and turns the tool strip buttons into events for
 * the presenter, which does the actual adding, opening and deleting. Add, delete and delete-all go
 * through OnDocumentsChanged, which raises the request, rebuilds the list from the model and marks
 * the data as changed. Opening leaves both the list and the flag alone. Setting
 * DocumentationDetail rebuilds the list and the button states.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;

namespace Almevan.Test.Shared
{
    /// <summary>
    /// The documents attached to an element of a scenario suite (suite, scenario, action or task):
    /// add, open and delete them.
    /// </summary>
    public class DocumentationDetailControl : BaseControl, IDocumentationDetailControlView
    {
        #region Members

        private readonly DocumentationDetailControlPresenter _presenter;
        private DocumentationDetailModel _documentationDetail;
        private readonly ToolStrip _tlsDocuments;
        private readonly ToolStripButton _btnAdd;
        private readonly ToolStripButton _btnOpen;
        private readonly ToolStripButton _btnDelete;
        private readonly ToolStripButton _btnDeleteAll;
        private readonly ListBox _lstDocuments;

        #endregion

        #region Events

        public event EventHandler<EventArgs> DocumentationDetail_DataChanged;
        public event EventHandler<EventArgs> AddDocument_Clicked;
        public event EventHandler<EventArgs> DeleteDocuments_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteDocument_Clicked;
        public event EventHandler<ObjectEventArgs> OpenDocument_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentationDetailControl"/> class.
        /// </summary>
        /// <param name="presenter">The presenter of the control.</param>
        public DocumentationDetailControl(DocumentationDetailControlPresenter presenter)
        {
            _presenter = presenter;

            _tlsDocuments = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            _btnAdd = new ToolStripButton(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentationDetailControl_Add"));
            _btnOpen = new ToolStripButton(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentationDetailControl_Open"));
            _btnDelete = new ToolStripButton(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentationDetailControl_Delete"));
            _btnDeleteAll = new ToolStripButton(ResourceUtil.GetResource(Resource.ResourceManager, "lblDocumentationDetailControl_DeleteAll"));
            _lstDocuments = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name", IntegralHeight = false };

            _tlsDocuments.Items.AddRange(new ToolStripItem[] { _btnAdd, _btnOpen, _btnDelete, _btnDeleteAll });
            // The list is added before the tool strip so that, with docking, the strip takes the
            // top edge and the list fills the rest.
            Controls.Add(_lstDocuments);
            Controls.Add(_tlsDocuments);

            _btnAdd.Click += (sender, e) => OnDocumentsChanged(AddDocument_Clicked, EventArgs.Empty);
            _btnDeleteAll.Click += (sender, e) => OnDocumentsChanged(DeleteDocuments_Clicked, EventArgs.Empty);
            // Delete and open need a selected document and do nothing without one. The selected
            // item itself travels in ObjectEventArgs.
            _btnDelete.Click += (sender, e) =>
            {
                if (_lstDocuments.SelectedItem != null)
                {
                    OnDocumentsChanged(DeleteDocument_Clicked, new ObjectEventArgs(_lstDocuments.SelectedItem));
                }
            };
            _btnOpen.Click += (sender, e) =>
            {
                if (_lstDocuments.SelectedItem != null)
                {
                    OpenDocument_Clicked?.Invoke(this, new ObjectEventArgs(_lstDocuments.SelectedItem));
                }
            };
            // A double-click reuses the open button's handler, including its selection check.
            _lstDocuments.DoubleClick += (sender, e) => _btnOpen.PerformClick();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The element whose documents are shown.
        /// </summary>
        public DocumentationDetailModel DocumentationDetail
        {
            get { return _documentationDetail; }
            set
            {
                _documentationDetail = value;
                ResetDocuments();
            }
        }

        /// <summary>
        /// Whether the documents changed since the flag was last cleared.
        /// </summary>
        public bool DocumentationDetailDataChanged { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Raises the request first, so the handler can change the model's documents. It then
        /// rebuilds the list from the model, sets DocumentationDetailDataChanged and raises
        /// DocumentationDetail_DataChanged, whether or not the handler changed anything. With no
        /// handler attached, the list is still rebuilt and the data still flagged as changed.
        /// </summary>
        private void OnDocumentsChanged<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            handler?.Invoke(this, e);
            ResetDocuments();
            DocumentationDetailDataChanged = true;
            DocumentationDetail_DataChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ResetDocuments()
        {
            // Clearing first makes the list mirror the model exactly, with no entries left over
            // from an earlier fill. The current selection is lost each time.
            _lstDocuments.Items.Clear();

            // No model counts as read-only. The open button is left enabled, so documents of a
            // read-only element can still be opened.
            bool readOnly = _documentationDetail == null || _documentationDetail.IsReadOnly;
            _btnAdd.Enabled = !readOnly;
            _btnDelete.Enabled = !readOnly;
            _btnDeleteAll.Enabled = !readOnly;

            // A null Documents collection leaves the list empty rather than failing.
            if (_documentationDetail != null && _documentationDetail.Documents != null)
            {
                _lstDocuments.Items.AddRange(_documentationDetail.Documents.ToArray());
            }
        }

        #endregion
    }
}
