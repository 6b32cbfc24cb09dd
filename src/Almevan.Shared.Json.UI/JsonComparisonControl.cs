using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.Json.Entities;
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Newtonsoft.Json.Linq;

namespace Almevan.Shared.Json.UI
{
    /// <summary>
    /// JSON Comparison Control.
    /// </summary>
    public partial class JsonComparisonControl : BaseControl, IJsonComparisonControlView
    {
        #region Members

        /// <summary>
        /// The JSON comparison presenter.
        /// </summary>
        private readonly JsonComparisonControlPresenter _presenter;

        /// <summary>
        /// The JSON comparison options.
        /// </summary>
        private JsonComparisonOptions _options;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new JSON comparison control.
        /// </summary>
        public JsonComparisonControl(JsonComparisonControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Occurs when the options button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Options_Clicked;

        /// <summary>
        /// Raises the <see cref="Options_Clicked">Options Clicked Event</see>.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event args.</param>
        private void btnOptions_Click(object sender, EventArgs e)
        {
            try
            {
                Options_Clicked?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Occurs when the base JSON asks to display a set of actions.
        /// </summary>
        public event EventHandler<JsonActionsNeededEventArgs> BaseJson_Actions_Needed;

        /// <summary>
        /// Raises the <see cref="BaseJson_Actions_Needed">Base JSON Actions Needed event</see>.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event args.</param>
        private void baseJsonEditor_Actions_Needed(object sender, JsonActionsNeededEventArgs e)
        {
            try
            {
                BaseJson_Actions_Needed?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Occurs when the base JSON is changed.
        /// </summary>
        public event EventHandler<ObjectEventArgs<JToken>> BaseJson_Changed;

        /// <summary>
        /// Raises the <see cref="BaseJson_Changed">BaseJson_Changed Event</see>.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event args.</param>
        private void baseJsonEditor_JsonChanged(object sender, EventArgs e)
        {
            try
            {
                BaseJson_Changed?.Invoke(this, new ObjectEventArgs<JToken>(BaseJson));

                UpdateRefreshComparisonButton(true);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Occurs when the compare to JSON asks to display a set of actions.
        /// </summary>
        public event EventHandler<JsonActionsNeededEventArgs> CompareToJson_Actions_Needed;

        /// <summary>
        /// Raises the <see cref="CompareToJson_Actions_Needed">CompareTo JSON Actions Needed event</see>.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event args.</param>
        private void compareToJsonEditor_Actions_Needed(object sender, JsonActionsNeededEventArgs e)
        {
            try
            {
                CompareToJson_Actions_Needed?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Occurs when the compare to JSON is changed.
        /// </summary>
        public event EventHandler<ObjectEventArgs<JToken>> CompareToJson_Changed;

        /// <summary>
        /// Raises the <see cref="CompareToJson_Changed">CompareToJson_Changed Event</see>.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event args.</param>
        private void compareToJsonEditor_JsonChanged(object sender, EventArgs e)
        {
            try
            {
                CompareToJson_Changed?.Invoke(this, new ObjectEventArgs<JToken>(CompareToJson));

                UpdateRefreshComparisonButton(true);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Occurs when the refresh button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Refresh_Clicked;

        /// <summary>
        /// Raises the <see cref="Refresh_Clicked">Refresh Clicked Event</see>.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event args.</param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                Refresh_Clicked?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Occurs when the row selection changed in the differences grid.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event args.</param>
        private void grdDifferences_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                ResetJsonHighlight();

                if (e.SelectedItem is JsonDifferenceEntryModel selectedDifference)
                {
                    baseJsonEditor.HighlightPath(selectedDifference.Path, BrandedColor.ClearBlue);
                    compareToJsonEditor.HighlightPath(selectedDifference.Path, BrandedColor.ClearBlue);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region IJsonComparisonControlView Implementation

        /// <summary>
        /// Gets or sets the JSON to compare against.
        /// </summary>
        public JToken BaseJson
        {
            get => baseJsonEditor.Json;
            set => baseJsonEditor.Json = value;
        }

        /// <summary>
        /// Gets or sets the JSON to compare.
        /// </summary>
        public JToken CompareToJson
        {
            get => compareToJsonEditor.Json;
            set => compareToJsonEditor.Json = value;
        }

        /// <summary>
        /// Sets whether the base JSON can be edited.
        /// </summary>
        public bool BaseJsonReadOnly
        {
            set => baseJsonEditor.ReadOnly = value;
        }

        /// <summary>
        /// Sets whether the compare to JSON can be edited.
        /// </summary>
        public bool CompareToJsonReadOnly
        {
            set => compareToJsonEditor.ReadOnly = value;
        }

        /// <summary>
        /// Sets the list of differences to display.
        /// </summary>
        public IEnumerable<IJsonDifference> Differences
        {
            set
            {
                ResetJsonHighlight();

                grdDifferences.DataSource = new BindingSource
                {
                    DataSource = value.Select(x => new JsonDifferenceEntryModel(x)).ToList()
                };

                UpdateRefreshComparisonButton(false);
            }
        }

        /// <summary>
        /// Gets or sets the JSON comparison options.
        /// </summary>
        public JsonComparisonOptions Options
        {
            get => _options ?? (_options = new JsonComparisonOptions());
            set
            {
                _options = value;

                RefreshOptionsButton();
            }
        }

        /// <summary>
        /// Refreshes the options button.
        /// </summary>
        public void RefreshOptionsButton()
        {
            try
            {
                btnOptions.Image = _options?.Filter?.Enabled == true ? ResourceBranding.FilterFull : ResourceBranding.FilterEmpty;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region IBaseControlView Implementation

        /// <summary>
        /// Shows JSON comparison options control.
        /// </summary>
        public JsonComparisonOptionsControlPresenter ShowJsonComparisonOptionsControl()
        {
            return NavigationManager.Instance.ShowJsonComparisonOptionsControl(this.ParentForm);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the display.
        /// </summary>
        private void InitializeDisplay()
        {
            try
            {
                // associate the base JSON editor highlighting with the compare to JSON editor highlighting
                baseJsonEditor.SynchronizeWith(compareToJsonEditor);

                RefreshOptionsButton();
                UpdateRefreshComparisonButton(false);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Updates the refresh comparison button.
        /// </summary>
        /// <param name="highlighted">Whether the button should be highlighted.</param>
        private void UpdateRefreshComparisonButton(bool highlighted)
        {
            try
            {
                btnRefresh.Image = highlighted ? ResourceBranding.Refresh : ResourceBranding.Refresh_Optional;

                sptMain.Panel2Collapsed = BaseJson == null || CompareToJson == null;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Resets the JSOn highlight.
        /// </summary>
        private void ResetJsonHighlight()
        {
            try
            {
                baseJsonEditor.ResetHighlight();
                compareToJsonEditor.ResetHighlight();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                btnOptions.Click -= btnOptions_Click;
                baseJsonEditor.Actions_Needed -= baseJsonEditor_Actions_Needed;
                baseJsonEditor.JsonChanged -= baseJsonEditor_JsonChanged;
                compareToJsonEditor.Actions_Needed -= compareToJsonEditor_Actions_Needed;
                compareToJsonEditor.JsonChanged -= compareToJsonEditor_JsonChanged;
                btnRefresh.Click -= btnRefresh_Click;
                grdDifferences.RowSelectionChanged -= grdDifferences_RowSelectionChanged;

                _presenter?.UnregisterView();

                components?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
