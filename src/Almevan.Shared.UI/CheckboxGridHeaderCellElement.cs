// This is the declaration of the header cell element. The CheckBoxElement is added on the column header
// that should display the check all CheckBox.

using System;
using System.Linq;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Header cell for a column named "Select" that holds a check-all checkbox. Toggling it sets
    /// this column's cell in each row. Edits in the grid feed back so the header is checked only
    /// while no data row holds false or a non-bool value.
    /// </summary>
    internal class CheckboxGridHeaderCellElement : GridHeaderCellElement
    {
        // PRIVATE MEMBERS ========================================================================

        /// <summary>
        /// Use _suspendProcessingToggleStateChanged to avoid executing event methods unwillingly as programmatically changing the toggle state.
        /// </summary>
        private bool _suspendProcessingToggleStateChanged = false;

        /// <summary>
        /// Created in CreateChildElements. Its handlers are unhooked and it is disposed both when
        /// it is re-created there and in DisposeManagedResources.
        /// </summary>
        private RadCheckBoxElement _checkbox;

        // CONSTRUCTOR ============================================================================

        public CheckboxGridHeaderCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        // PRIVATE METHODS ========================================================================

        private void checkbox_ToggleStateChanging(object sender, StateChangingEventArgs args)
        {
            try
            {
                // Cancels a user toggle while the hosting CxGridView is read-only. Changes made
                // through SetCheckBoxState pass through because the suspend flag is set during
                // them.
                if (_suspendProcessingToggleStateChanged == false &&
                    this.GridControl is CxGridView)
                {
                    args.Cancel = ((CxGridView)this.GridControl).ReadOnly;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failure here does not leave the
                // checkbox event handler.
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Handles a user toggle in one of two ways, chosen by CxGridView.CheckAllOnCheckClick.
        /// When it is false, the grid is told through OnCheckAll_Clicked and does the work. When it
        /// is true, this column's cell in every row is written directly with the new bool.
        /// </summary>
        private void checkbox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            try
            {
                if (_suspendProcessingToggleStateChanged == false &&
                    this.GridControl is CxGridView)
                {
                    var cxGridView = this.GridControl as CxGridView;

                    if (cxGridView != null && (!cxGridView.CheckAllOnCheckClick))
                    {
                        // After the event is raised, SetContent recomputes the header from the
                        // rows. If the grid did not set every row to true, the checkbox falls back
                        // to Off.
                        cxGridView.OnCheckAll_Clicked(new CheckAllClickedEventArgs(args.ToggleState == ToggleState.On));
                        
                        //Avoid recursion when settings value szelect based on current value
                        SetContent();
                    }
                    else
                    {
                        bool checkState = args.ToggleState == ToggleState.On;

                        // Ends any open cell edit so that the editor's pending value is committed
                        // before the loop below overwrites the cells.
                        GridViewElement.EditorManager.EndEdit();

                        // BeginUpdate and EndUpdate(false) batch the per-row writes, and the
                        // Update call with DataChanged then refreshes once. For example, 50 rows
                        // give 50 value writes but a single refresh.
                        TableElement.BeginUpdate();

                        for (int i = 0; i < this.ViewInfo.Rows.Count; i++)
                        {
                            this.ViewInfo.Rows[i].Cells[this.ColumnIndex].Value = checkState;
                        }

                        TableElement.EndUpdate(false);

                        TableElement.Update(GridUINotifyAction.DataChanged);
                    }


                }

            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Keeps the header in step when a checkbox cell in this column is edited. Unchecking any
        /// row forces the header Off. Checking a row turns it On only if ContainsToggleStateOff
        /// finds no false or non-bool value left.
        /// </summary>
        private void gridControl_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // ValueChanged is raised by the whole grid, so IsCurrentColumn limits the handling
                // to edits in the column this header belongs to.
                if (this.ColumnIndex >= 0 && this.IsCurrentColumn && sender is RadCheckBoxEditor)
                {
                    RadCheckBoxEditor editor = sender as RadCheckBoxEditor;

                    // Committing the edit first lets ContainsToggleStateOff read the new cell
                    // value rather than the old one.
                    GridViewElement.EditorManager.EndEdit();

                    if ((ToggleState)editor.Value == ToggleState.Off)
                    {
                        SetCheckBoxState(ToggleState.Off);
                    }
                    else if ((ToggleState)editor.Value == ToggleState.On &&
                             (ContainsToggleStateOff() == false))
                    {
                        SetCheckBoxState(ToggleState.On);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        //// PUBLIC PROPERTIES ==========================================================================================
        /// <summary>
        /// Used to avoid problem when trying to dispose and dispose the style sheet assignment fails when RadgridView client and host have disconnected
        /// </summary>
        protected override Type ThemeEffectiveType
        {
            // Returns the base header cell type, so styling is resolved as for a plain header
            // cell.
            get { return typeof(GridHeaderCellElement); }
        }

        // PUBLIC METHODS =============================================================================================

        public override void Initialize(GridViewColumn column, GridRowElement row)
        {
            base.Initialize(column, row);
            // Disables sorting on the column itself, not only on this cell.
            column.AllowSort = false;
        }

        /// <summary>
        /// Derives the header state from the rows: Off if any data row's cell in this column is not
        /// true, otherwise On. Going through SetCheckBoxState keeps the toggle handlers from acting
        /// on this change. Exceptions are swallowed.
        /// </summary>
        public override void SetContent()
        {
            try
            {
                //Select all child count
                SetCheckBoxState(ContainsToggleStateOff() ? ToggleState.Off : ToggleState.On);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Unhooks both checkbox handlers and the grid's ValueChanged subscription before
        /// disposing, so the grid keeps no reference back to this element.
        /// </summary>
        protected override void DisposeManagedResources()
        {
            if (_checkbox != null)
            {
                this._checkbox.ToggleStateChanging -= new StateChangingEventHandler(checkbox_ToggleStateChanging);
                this._checkbox.ToggleStateChanged -= new StateChangedEventHandler(checkbox_ToggleStateChanged);
                _checkbox.Dispose();
            }

            if (this.GridControl != null)
            {
                this.GridControl.ValueChanged -= gridControl_ValueChanged;
            }

            base.DisposeManagedResources();
        }

        protected override void CreateChildElements()
        {
            base.CreateChildElements();

            // CreateChildElements can run more than once. The previous checkbox is unhooked and
            // disposed before a new one replaces it.
            if (_checkbox != null)
            {
                this._checkbox.ToggleStateChanging -= new StateChangingEventHandler(checkbox_ToggleStateChanging);
                this._checkbox.ToggleStateChanged -= new StateChangedEventHandler(checkbox_ToggleStateChanged);
                _checkbox.Dispose();
            }

            _checkbox = new RadCheckBoxElement();
            this._checkbox.ToggleStateChanging += new StateChangingEventHandler(checkbox_ToggleStateChanging);
            this._checkbox.ToggleStateChanged += new StateChangedEventHandler(checkbox_ToggleStateChanged);
            Children.Add(this._checkbox);
        }

        protected override System.Drawing.SizeF ArrangeOverride(System.Drawing.SizeF finalSize)
        {
            System.Drawing.SizeF result = base.ArrangeOverride(finalSize);
            try
            {
                System.Drawing.RectangleF clientRect = this.GetClientRectangle(finalSize);
                // Centres the checkbox horizontally using its desired width and vertically in a
                // fixed 20 by 20 box. For example, a client height of 30 gives y = (30 − 20) / 2 =
                // 5.
                this._checkbox.Arrange(new System.Drawing.RectangleF(((finalSize.Width - this._checkbox.DesiredSize.Width) / 2), (clientRect.Height - 20) / 2, 20, 20));
            }
            catch
            {

            }
            return result;
        }

        public override bool IsCompatible(GridViewColumn data, object context)
        {
            // The grid uses this to choose the element: only the header row of a column named
            // "Select" gets this cell.
            return context is GridTableHeaderRowElement && data.Name == "Select" && base.IsCompatible(data, context);
        }

        public override void Attach(GridViewColumn data, object context)
        {
            base.Attach(data, context);
            // Added on each Attach and removed in Detach and DisposeManagedResources, so each
            // attach and detach pair leaves no extra subscription.
            this.GridControl.ValueChanged += new EventHandler(gridControl_ValueChanged);
            this.SetContent();//Set content to check all
        }

        public override void Detach()
        {
            if (this.GridControl != null)
            {
                this.GridControl.ValueChanged -= new EventHandler(gridControl_ValueChanged);
            }
            base.Detach();
        }

        /// <summary>
        /// The flag is raised around the assignment so both toggle handlers skip their logic. This
        /// stops a programmatic sync from cancelling the change or writing every row.
        /// </summary>
        public void SetCheckBoxState(ToggleState state)
        {
            _suspendProcessingToggleStateChanged = true;
            this._checkbox.ToggleState = state;
            _suspendProcessingToggleStateChanged = false;
        }

        /// <summary>
        /// Quick check for if all items are selected.
        /// </summary>
        private bool ContainsToggleStateOff()
        {
            // Also returns true when the grid is not a CxGridView, so the header shows Off there.
            // Only GridViewDataRowInfo rows are checked. With no data rows, Any is false and the
            // header shows On.
            return (this.GridControl is CxGridView == false ||
                    this.GridControl.Rows.OfType<GridViewDataRowInfo>().Any(entry => IsFalseOrEmpty(entry.Cells[this.ColumnIndex].Value)));
        }

        private static bool IsFalseOrEmpty(object value)
        {
            // Null, non-bool values and false all count as unchecked. Only a boxed true counts as
            // checked.
            return !(value is bool) || !((bool)value);
        }
        //// ==========================================================================================
    }
}
