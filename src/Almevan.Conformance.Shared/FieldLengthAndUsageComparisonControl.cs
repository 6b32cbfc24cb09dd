/*
 * Shows a read-only grid that compares, message by message, either the length or the usage of one
 * field under two profiles, with flagged cells drawn in bold red. The constructor stores the
 * presenter, builds the designer controls and then registers itself with the presenter. Assigning
 * FieldLengthAndUsageComparisonData rebuilds the grid: CurrentAttribute picks length or usage
 * mode, which hides the other pair of columns, sets the window title and headers, adds a MAX
 * summary row when there are entries and binds the entries. Dispose undoes the binding, handlers
 * and registration.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Comparison;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using System.Drawing;

namespace Almevan.Conformance.Shared
{
    public partial class FieldLengthAndUsageComparisonControl : GenericDialogControl, IFieldLengthAndUsageComparisonControlView
    {
        #region Fields

        private FieldLengthAndUsageComparisonControlPresenter _presenter;
        private FieldLengthAndUsageComparisonModel _fieldLengthAndUsageComparisonData;
        /// <summary>
        /// These strings must equal the column Name values set in InitializeComponent, because the
        /// grid's columns are looked up by them and the cell formatter compares against them.
        /// </summary>
        private static string COLUMN_LENGTH1 = "Length1DisplayValue";
        private static string COLUMN_LENGTH2 = "Length2DisplayValue";
        private static string COLUMN_USAGE1 = "Usage1DisplayValue";
        private static string COLUMN_USAGE2 = "Usage2DisplayValue";

        #endregion

        #region Constructors
        public FieldLengthAndUsageComparisonControl(FieldLengthAndUsageComparisonControlPresenter presenter)
        {
            _presenter = presenter;

            // Controls are created before RegisterView so the grid and button already exist when
            // the presenter receives this view.
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs for each cell as it is painted. The grid reuses cell elements across rows, so a
        /// cell that was styled red for one row must be reset explicitly when it shows an unflagged
        /// row, which is what the else branch does.
        /// </summary>
        private void grdEntries_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            try
            {
                // Rows whose bound item is not an entry model get no styling change at all.
                if (e.Row != null && e.Row.DataBoundItem is FieldLengthAndUsageComparisonEntryModel)
                {
                    FieldLengthAndUsageComparisonEntryModel comparisonEntry = (FieldLengthAndUsageComparisonEntryModel)e.Row.DataBoundItem;
                    bool isValueDifferent = false;

                    // The MESSAGE column matches none of these names, so isValueDifferent stays
                    // false and its style is always reset.
                    if (e.Column.Name == COLUMN_LENGTH1)
                    {
                        isValueDifferent = comparisonEntry.IsLength1Special;
                    }
                    else if (e.Column.Name == COLUMN_LENGTH2)
                    {
                        isValueDifferent = comparisonEntry.IsLength2Special;
                    }
                    else if (e.Column.Name == COLUMN_USAGE1)
                    {
                        isValueDifferent = comparisonEntry.IsUsage1Special;
                    }
                    else if (e.Column.Name == COLUMN_USAGE2)
                    {
                        isValueDifferent = comparisonEntry.IsUsage2Special;
                    }

                    if (isValueDifferent)
                    {
                        e.CellElement.ForeColor = BrandedColor.Red;
                        // Builds a bold font from the cell's current font, so size and family are
                        // kept.
                        e.CellElement.Font = new Font(e.CellElement.Font, FontStyle.Bold);
                    }
                    else
                    {
                        // Clearing only the locally set values lets the theme's colour and font
                        // apply again.
                        e.CellElement.ResetValue(VisualElement.ForeColorProperty, ValueResetFlags.Local);
                        e.CellElement.ResetValue(VisualElement.FontProperty, ValueResetFlags.Local);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown so one bad cell does not interrupt
                // painting of the grid.
                ErrorUtil.LogError(ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.CloseForm();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Public Properties

        public FieldLengthAndUsageComparisonModel FieldLengthAndUsageComparisonData
        {
            get { return _fieldLengthAndUsageComparisonData; }
            // Every assignment rebuilds the grid; assigning null leaves it empty.
            set { _fieldLengthAndUsageComparisonData = value; ResetAllBindings(); }
        }

        #endregion

        #region Private Members

        private void ClearAllBindings()
        {
            // Detaching the data source drops the current rows before new data is bound.
            grdEntries.DataSource = null;
        }

        /// <summary>
        /// Reset the datasource of widgets to match that of the current user-selected data.
        /// </summary>
        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (this.FieldLengthAndUsageComparisonData != null)
            {
                // DeferRefresh collects the column, summary and data source changes and redraws
                // once when the using block ends.
                using (grdEntries.DeferRefresh())
                {
                    // Any attribute value other than Length takes the usage branch.
                    if (this.FieldLengthAndUsageComparisonData.CurrentAttribute == DifferenceAttributeType.Length)
                    {
                        // The title is set on the hosting form, so TopForm must be available when
                        // data is assigned; the resource text is formatted with the field
                        // position.
                        this.TopForm.Text = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblFieldLengthAndUsageComparisonControlLengthComparisonTitle"), this.FieldLengthAndUsageComparisonData.FieldPosition);

                        grdEntries.Columns[COLUMN_USAGE1].IsVisible = false;
                        grdEntries.Columns[COLUMN_USAGE2].IsVisible = false;

                        // Each header formats the same resource text with its own profile and is
                        // upper-cased to match the upper-case headers set in the designer.
                        grdEntries.Columns[COLUMN_LENGTH1].HeaderText = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblFieldLengthAndUsageComparisonControlColumnLengthHeaderText"), this.FieldLengthAndUsageComparisonData.Profile1).ToUpper();
                        grdEntries.Columns[COLUMN_LENGTH2].HeaderText = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblFieldLengthAndUsageComparisonControlColumnLengthHeaderText"), this.FieldLengthAndUsageComparisonData.Profile2).ToUpper();
                        if (this.FieldLengthAndUsageComparisonData.Entries.Count > 0)
                        {
                            // The summary row sits above the data and shows the largest value in
                            // each profile's length column; it is added only when there are
                            // entries to aggregate.
                            this.grdEntries.SummaryRowsTop.Add(new GridViewSummaryRowItem(new GridViewSummaryItem[] { new GridViewSummaryItem(COLUMN_LENGTH1, "MAX: {0}", GridAggregateFunction.Max), new GridViewSummaryItem(COLUMN_LENGTH2, "MAX: {0}", GridAggregateFunction.Max) }));
                        }
                    }
                    else
                    {
                        this.TopForm.Text = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblFieldLengthAndUsageComparisonControlUsageComparisonTitle"), this.FieldLengthAndUsageComparisonData.FieldPosition);

                        grdEntries.Columns[COLUMN_LENGTH1].IsVisible = false;
                        grdEntries.Columns[COLUMN_LENGTH2].IsVisible = false;

                        grdEntries.Columns[COLUMN_USAGE1].HeaderText = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblFieldLengthAndUsageComparisonControlColumnUsageHeaderText"), this.FieldLengthAndUsageComparisonData.Profile1).ToUpper();
                        grdEntries.Columns[COLUMN_USAGE2].HeaderText = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblFieldLengthAndUsageComparisonControlColumnUsageHeaderText"), this.FieldLengthAndUsageComparisonData.Profile2).ToUpper();
                        if (this.FieldLengthAndUsageComparisonData.Entries.Count > 0)
                        {
                            this.grdEntries.SummaryRowsTop.Add(new GridViewSummaryRowItem(new GridViewSummaryItem[] { new GridViewSummaryItem(COLUMN_USAGE1, "MAX: {0}", GridAggregateFunction.Max), new GridViewSummaryItem(COLUMN_USAGE2, "MAX: {0}", GridAggregateFunction.Max) }));
                        }
                    }

                    // Entries are bound last, after the visible columns and headers are settled,
                    // wrapped in a BindingSource.
                    this.grdEntries.DataSource = new BindingSource { DataSource = this.FieldLengthAndUsageComparisonData.Entries };
                }
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Cleanup runs inside a try that swallows errors so that the components container and the
        /// base class are still disposed even if unbinding or unregistering throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearAllBindings();

                    grdEntries.CellFormatting -= new CellFormattingEventHandler(grdEntries_CellFormatting);
                    btnClose.Click -= new EventHandler(btnClose_Click);

                    if (_presenter != null)
                    {
                        // Unregistering releases the presenter's reference to this view, mirroring
                        // the RegisterView call made in the constructor.
                        _presenter.UnregisterView();
                    }
                }
                catch
                { }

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
