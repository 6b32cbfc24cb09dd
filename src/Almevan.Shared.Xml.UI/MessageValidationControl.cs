/*
 * Shows the entries of a MessageValidationModel in a read-only grid whose single column renders
 * each entry's HtmlMessage as HTML. Assigning MessageValidation rebinds the grid. Double-clicking
 * a data row and changing the row selection both raise Validation_SelectionChanged with the bound
 * item. Hovering over an entry cell shows that entry's ToolTipText. The presenter is registered
 * with this view during construction and unregistered on disposal.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared.Xml.UI.Resources;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;
using Almevan.Shared;
using Telerik.WinControls;
using Button = System.Windows.Forms.Button;
using TextBox = System.Windows.Forms.TextBox;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    public partial class MessageValidationControl : BaseControl, IMessageValidationControlView
    {
        /// <summary>
        /// Assigned once in the constructor and used again only in Dispose to unregister this view.
        /// </summary>
        private readonly MessageValidationControlPresenter _presenter;
        private MessageValidationModel _messageValidation;

        public event EventHandler<ObjectEventArgs> Validation_SelectionChanged;

        public MessageValidationModel MessageValidation
        {
            get { return _messageValidation; }
            // Every assignment rebinds the grid, even when the same model is set again; assigning
            // null leaves the grid empty.
            set
            {
                _messageValidation = value;
                ResetMessageValidationBindings();
            }
        }

        public MessageValidationControl(MessageValidationControlPresenter presenter)
        {
            _presenter = presenter;
            // Builds the grid before the presenter receives the view, so the view's controls exist
            // by the time it is registered.
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        public void ClearMessageValidationSelection()
        {
            grdValidations.ClearSelectionAndCurrentRow();
        }

        #region Event Handlers

        private void grdValidations_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            try
            {
                // Header, filter and other non-data rows are ignored, so only an actual entry row
                // raises the selection event.
                if (e.Row is GridViewDataRowInfo)
                {
                    OnValidation_SelectionChanged(sender, new ObjectEventArgs(e.Row.DataBoundItem));
                }
            }
            catch (Exception exception)
            {
                // Exceptions here and in the tooltip handler are logged rather than rethrown, so a
                // failing subscriber does not propagate out of the grid's event.
                ErrorUtil.LogError(exception);
            }
        }

        private void grdValidations_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            // Forwards e.SelectedItem without checking its type, unlike the double-click handler.
            OnValidation_SelectionChanged(sender, new ObjectEventArgs(e.SelectedItem));
        }

        private void grdValidations_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            try
            {
                GridDataCellElement cell = sender as GridDataCellElement;
                // The sender is the hovered cell element; other elements, and rows not bound to an
                // entry model, keep the grid's default tooltip.
                if (cell != null && cell.RowInfo.DataBoundItem is MessageValidationEntryModel)
                {
                    MessageValidationEntryModel item = cell.RowInfo.DataBoundItem as MessageValidationEntryModel;
                    e.ToolTip.AutoPopDelay = 0;
                    e.ToolTipText = item.ToolTipText;
                }
            }
            catch (Exception exception)
            {
                ErrorUtil.LogError(exception);
            }
        }

        #endregion
        
        #region Events

        protected void OnValidation_SelectionChanged(object sender, ObjectEventArgs e)
        {
            if (Validation_SelectionChanged != null)
                Validation_SelectionChanged(sender, e);
        }

        #endregion

        #region Data Binding

        private void ClearMessageValidationBindings()
        {
            this.grdValidations.DataSource = null;
        }

        private void ResetMessageValidationBindings()
        {
            // Clearing first means a null model leaves no stale rows from the previous one.
            ClearMessageValidationBindings();

            if (MessageValidation != null)
            {
                // A fresh BindingSource is created on each rebind and wraps the model's Entries
                // collection.
                BindingSource _grdValidationsBindingSource = new BindingSource();
                _grdValidationsBindingSource.DataSource = _messageValidation.Entries;

                grdValidations.DataSource = _grdValidationsBindingSource;
            }
        }
        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Detaches the data source before the handlers are removed.
                    ClearMessageValidationBindings();

                    // Removes the three handlers that InitializeComponent attached.
                    grdValidations.RowSelectionChanged -= new EventHandler<RowSelectionChangedEventArgs>(grdValidations_RowSelectionChanged);
                    grdValidations.CellDoubleClick -= grdValidations_CellDoubleClick;
                    grdValidations.ToolTipTextNeeded -= grdValidations_ToolTipTextNeeded;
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
