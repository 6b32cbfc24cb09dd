/*
 * Base view for one transformer step: a two-column table of labels and fields whose values are
 * bound to a step model. Subclasses lay out their fields with AddRow and AddFillRow, then
 * implement AddBindings. Assigning Step clears every binding in the table and, for a non-null
 * step, calls AddBindings and applies the step's ReadOnly flag. Bind always uses the current Step
 * as its data source, so it belongs inside AddBindings. Disposing clears the bindings and calls
 * UnregisterPresenter.
 */
namespace Almevan.Connectors.Mirth.UI
{
    using System.Windows.Forms;
    using Almevan.Connectors.Mirth.UI.Presentation;
    using Almevan.Shared.UI;

    /// <summary>
    /// Shows a step of a transformer in rows of labelled fields bound to the step model, read-only when the step is.
    /// </summary>
    public abstract class StepControl<TModel> : BaseControl
        where TModel : StepModel
    {
        #region Fields
        private TModel _step;
        private TableLayoutPanel tlpMain;
        #endregion

        #region Constructor
        protected StepControl()
        {
            // Column 0 is sized to its widest label and column 1 takes the remaining width;
            // AutoScroll lets a tall layout scroll instead of clipping.
            this.tlpMain = new TableLayoutPanel { Name = "tlpMain", AccessibleName = "tlpMain", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Size = new System.Drawing.Size(400, 260);
        }
        #endregion Constructor

        #region Properties
        public TModel Step
        {
            get
            {
                return this._step;
            }
            // Every assignment rebinds, even when the same model is assigned again; a null value
            // leaves the fields unbound.
            set
            {
                this._step = value;

                this.ResetAllBindings();
            }
        }
        #endregion Properties

        #region Binding
        /// <summary>
        /// Binds the fields to the model in <see cref="Step"/>.
        /// </summary>
        protected abstract void AddBindings();

        /// <summary>
        /// Only direct children of the table are visited. A DataGridView's DataSource is a link
        /// separate from DataBindings, so it is nulled as well.
        /// </summary>
        private void ClearAllBindings()
        {
            foreach (Control control in this.tlpMain.Controls)
            {
                control.DataBindings.Clear();

                if (control is DataGridView)
                {
                    ((DataGridView)control).DataSource = null;
                }
            }
        }

        private void ResetAllBindings()
        {
            // Adding a second binding to the same property of a control throws, so without this
            // step a second Step assignment would fail.
            this.ClearAllBindings();

            if (this.Step != null)
            {
                this.AddBindings();
                this.SetReadOnly(this.Step.ReadOnly);
            }
        }

        /// <summary>
        /// Formatting is off, so values pass to the property as they are. With the default
        /// OnValidation, the model is written when the field validates, for example when it loses
        /// focus.
        /// </summary>
        protected void Bind(Control control, string propertyName, string dataMember, DataSourceUpdateMode updateMode = DataSourceUpdateMode.OnValidation)
        {
            control.DataBindings.Add(propertyName, this.Step, dataMember, false, updateMode, null);
        }
        #endregion

        #region Controls
        /// <summary>
        /// A ComboBox has no ReadOnly property, so it is disabled instead. Any other control type,
        /// labels included, is left unchanged.
        /// </summary>
        private void SetReadOnly(bool readOnly)
        {
            foreach (Control control in this.tlpMain.Controls)
            {
                if (control is TextBox)
                {
                    ((TextBox)control).ReadOnly = readOnly;
                }
                else if (control is DataGridView)
                {
                    ((DataGridView)control).ReadOnly = readOnly;
                }
                else if (control is ComboBox)
                {
                    control.Enabled = !readOnly;
                }
            }
        }

        /// <summary>
        /// Adds a row with a label and a field.
        /// </summary>
        protected void AddRow(string text, Control control)
        {
            // RowCount++ yields the old count as the row index. On an empty table RowCount is 0,
            // so the first row gets index 0 and RowCount becomes 1.
            int row = this.tlpMain.RowCount++;
            // A default RowStyle is AutoSize, so the row is as tall as its field.
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = text }, 0, row);
            this.tlpMain.Controls.Add(control, 1, row);
        }

        /// <summary>
        /// Adds a last row with a label at its top and a field that takes the rest of the height.
        /// </summary>
        protected void AddFillRow(string text, Control control)
        {
            int row = this.tlpMain.RowCount++;
            // A 100 percent row takes the height left over after the auto-sized rows above it.
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // Anchored to the top, so the label stays beside the first line of the tall field
            // instead of being centred.
            this.tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Top | AnchorStyles.Right, Text = text }, 0, row);
            this.tlpMain.Controls.Add(control, 1, row);
        }
        #endregion Controls

        #region Dispose
        /// <summary>
        /// Unregisters the view from its presenter.
        /// </summary>
        protected abstract void UnregisterPresenter();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ClearAllBindings();
                this.UnregisterPresenter();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
    }
}
