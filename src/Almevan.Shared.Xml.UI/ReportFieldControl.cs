using System;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.Xml.UI.Resources;
using Telerik.WinControls.UI;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Represents a UI control for the display-by field in data distribution mode
    /// </summary>
    public partial class ReportFieldControl : Almevan.Shared.UI.BaseControl, IReportFieldControlView
    {
        #region Constants

        private const string COLUMN_XPATH = "XPath";

        #endregion

        #region Events

        /// <summary>
        /// Triggered when a search and filter settings view model is dropped on the XPath column
        /// </summary>
        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        /// <summary>
        /// Triggered when a change is made to the ReportField or any entries within the ReportField
        /// </summary>
        public event EventHandler<EventArgs> ReportFields_Changed;

        /// <summary>
        /// Triggered when the add button is clicked for ReportField
        /// </summary>
        public event EventHandler<EventArgs> AddReportField_Clicked;

        /// <summary>
        /// Triggered when check all/deselect all buttons are clicked for report fields
        /// </summary>
        public event EventHandler<CheckAllClickedEventArgs> CheckAllReportFields_Clicked;

        /// <summary>
        /// Triggered when the delete button is clicked for a report field
        /// </summary>
        public event EventHandler<ObjectEventArgs> DeleteReportField_Clicked;

        /// <summary>
        /// Triggered when delete all button is clicked for report fields
        /// </summary>
        public event EventHandler<EventArgs> DeleteReportFields_Clicked;

        #endregion

        #region Private fields

        private ReportFieldControlPresenter _presenter;
        private ReportFieldModel _reportField;
        private SpecificationDefinitionXml _specificationDefinition;

        #endregion

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the ReportFieldControl class
        /// </summary>
        /// <param name="presenter">An instance of the report field control presenter</param>
        public ReportFieldControl(ReportFieldControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the display-by field model to display in the control
        /// </summary>
        public ReportFieldModel ReportField
        {
            set
            {
                if (_reportField != null)
                    _reportField.Entries_Changed -= ReportField_Entries_Changed;

                _reportField = value;
                ResetReportFieldBindings();

                if (_reportField != null)
                    _reportField.Entries_Changed += ReportField_Entries_Changed;
            }

            get
            {
                return _reportField;
            }
        }

        /// <summary>
        /// Gets or sets the specification definition of the document to be filtered/searched
        /// </summary>
        public SpecificationDefinitionXml SpecificationDefinition
        {
            get
            {
                return _specificationDefinition;
            }
            set
            {
                grdReportFields.EditorRequired -= grdReportFields_EditorRequired;
                grdReportFields.CellEditorInitialized -= grdReportFields_CellEditorInitialized;

                _specificationDefinition = value;

                if (_specificationDefinition != null)
                {
                    grdReportFields.EditorRequired += grdReportFields_EditorRequired;
                    grdReportFields.CellEditorInitialized += grdReportFields_CellEditorInitialized;
                }
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Raises the <see cref="SearchAndFilterSettings_DragDrop"/> event
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected void OnSearchAndFilterSettings_DragDrop(LibraryDragDropEventArgs e)
        {
            if (SearchAndFilterSettings_DragDrop != null)
                SearchAndFilterSettings_DragDrop(this, e);
        }

        /// <summary>
        /// Raises the <see cref="ReportFields_Changed"/> event
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected void OnReportFields_Changed(object sender, EventArgs e)
        {
            if (ReportFields_Changed != null)
                ReportFields_Changed(sender, e);
        }

        /// <summary>
        /// Raises the <see cref="AddReportField_Clicked"/> event
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected void OnAddReportField_Clicked(EventArgs e)
        {
            if (AddReportField_Clicked != null)
                AddReportField_Clicked(this, e);
        }

        /// <summary>
        /// Raises the <see cref="CheckAllReportFields_Clicked"/> event
        /// </summary>
        /// <param name="e">A CheckAllClickedEventArgs that contains the event data</param>
        protected void OnCheckAllReportFields_Clicked(CheckAllClickedEventArgs e)
        {
            if (CheckAllReportFields_Clicked != null)
                CheckAllReportFields_Clicked(this, e);
        }

        /// <summary>
        /// Raises the <see cref="DeleteReportField_Clicked"/> event
        /// </summary>
        /// <param name="e">A ObjectEventArgs that contains the event data</param>
        protected void OnDeleteReportField_Clicked(ObjectEventArgs e)
        {
            if (DeleteReportField_Clicked != null)
                DeleteReportField_Clicked(this, e);
        }

        /// <summary>
        /// Raises the <see cref="DeleteReportFields_Clicked"/> event
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data</param>
        protected void OnDeleteReportFields_Clicked(EventArgs e)
        {
            if (DeleteReportFields_Clicked != null)
                DeleteReportFields_Clicked(this, e);
        }

        #endregion

        #region Private methods

        private void ReportField_Entries_Changed(object sender, EventArgs e)
        {
            OnReportFields_Changed(sender, e);
        }

        private void grdReportFields_AddClick(object sender, EventArgs e)
        {
            OnAddReportField_Clicked(EventArgs.Empty);
        }

        private void grdReportFields_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            OnCheckAllReportFields_Clicked(e);
        }

        private void grdReportFields_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            OnDeleteReportField_Clicked(new Almevan.Shared.ObjectEventArgs(e.Row.DataBoundItem));
        }

        private void grdReportFields_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteReportFields_Clicked(EventArgs.Empty);
        }

        private void grdReportFields_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            try
            {
                if (SpecificationDefinition != null && grdReportFields.CurrentColumn.Name == COLUMN_XPATH)
                {
                    e.EditorType = typeof(RadTextBoxControlEditor);
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        private void grdReportFields_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            try
            {
                if (SpecificationDefinition != null && e.Column.Name == COLUMN_XPATH)
                {
                    XPathAutoCompleteUtil.ManageFieldCellEditorInitialized(e.ActiveEditor, SpecificationDefinition, textBoxControlEditor_ValueChanged);
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        private void grdReportFields_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                LibraryDragDropUtil.ManageDragEnter(e);
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        private void grdReportFields_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                LibraryDragDropEventArgs args = LibraryDragDropUtil.ManageDragDrop(e);
                if (args != null)
                {
                    OnSearchAndFilterSettings_DragDrop(args);
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }
        }

        private void ClearReportFieldBindings()
        {
            // Unbind the grid
            grdReportFields.DataSource = null;
        }

        private void ResetReportFieldBindings()
        {
            ClearReportFieldBindings();

            if (ReportField != null)
            {
                // Bind the grid
                grdReportFields.DataSource = new System.Windows.Forms.BindingSource { DataSource = ReportField.Entries };
            }
        }

        private void textBoxControlEditor_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                RadTextBoxControlEditor ed = sender as RadTextBoxControlEditor;
                if (ed != null)
                {
                    if (ed.Value is string)
                    {
                        if (((string)ed.Value).EndsWith("/"))
                        {
                            // User has just entered a valid node, we can move to the attributes
                            XPathAutoCompleteUtil.ManageFieldTextBoxControlEditorValueChanged(sender, SpecificationDefinition);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                ErrorUtil.LogError(error);
            }

        }

        #endregion
    }
}
