/*
 * Gives connector settings views a two-column table of labelled fields and the lifecycle that
 * binds those fields to a ConnectorBaseModel. Derived controls create their fields with the
 * factory helpers and AddRow in their own InitializeComponent, which runs after this constructor
 * has built the table. Setting Connector swaps the PropertyChanged subscription, clears every
 * binding, asks the derived AddBindings for new ones and applies the model's read-only flag. It
 * then refreshes emphasis, which later changes of the emphasized properties refresh again. Dispose
 * undoes the bindings, the subscription and the presenter registration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Connectors.Mirth.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI
{
    /// <summary>
    /// Shows the settings of a source connector in rows of labelled fields bound to its model: read-only when the
    /// connector is, the emphasized properties marked.
    /// </summary>
    public abstract class ConnectorSettingsControl<TModel> : BaseControl
        where TModel : ConnectorBaseModel
    {
        #region Fields
        private TModel _connector;
        private TableLayoutPanel tlpMain;
        #endregion

        #region Constructor
        protected ConnectorSettingsControl()
        {
            // Built here so it exists before a derived constructor's InitializeComponent calls
            // AddRow. Column 0 holds labels at a fixed 146 pixels, and column 1 takes the
            // remaining width.
            tlpMain = new TableLayoutPanel { Name = "tlpMain", AccessibleName = "tlpMain", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = System.Drawing.Color.White, ColumnCount = 2 };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 146F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            // Scrolls when the rows outgrow the size a derived control sets.
            AutoScroll = true;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tlpMain);
        }
        #endregion

        #region UI
        private void Connector_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Only a change of the emphasized properties matters here; other changes reach the
                // fields through their bindings.
                if (e.PropertyName == ConnectorBaseModel.PROPERTY_EMPHASIZE_PROPERTIES)
                {
                    RefreshEmphasize();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged instead of thrown, so they do not propagate into the model
                // that raised the event.
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Properties
        public TModel Connector
        {
            get { return _connector; }
            set
            {
                // The old model is unsubscribed first, so reassigning even the same instance
                // leaves a single handler.
                if (_connector != null)
                {
                    _connector.PropertyChanged -= Connector_PropertyChanged;
                }

                _connector = value;

                if (_connector != null)
                {
                    _connector.PropertyChanged += Connector_PropertyChanged;
                }

                // Runs for null too, which leaves every field unbound; RefreshEmphasize then
                // passes null.
                ResetAllBindings();

                RefreshEmphasize();
            }
        }
        #endregion

        #region Binding
        /// <summary>
        /// Binds the fields to the model in <see cref="Connector"/>.
        /// </summary>
        protected abstract void AddBindings();

        private void ClearAllBindings()
        {
            foreach (Control control in GetPropertyControls())
            {
                control.DataBindings.Clear();
            }
        }

        /// <summary>
        /// Clearing first keeps each control property bound only once, since adding a second
        /// binding for the same property throws.
        /// </summary>
        private void ResetAllBindings()
        {
            ClearAllBindings();

            if (Connector != null)
            {
                AddBindings();

                SetReadOnly(Connector.ReadOnly);
            }
        }

        protected void Bind(Control control, string controlProperty, string connectorProperty)
        {
            // With formatting off and OnPropertyChanged, every change of the control is written to
            // the model at once.
            control.DataBindings.Add(controlProperty, Connector, connectorProperty, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected void BindYesNo(YesNoControl control, string yesProperty, string noProperty)
        {
            // Makes two bindings on different properties of the same control, one per choice, so
            // both model flags follow the selection.
            Bind(control, YesNoControl.PROPERTY_YES_CHECKED, yesProperty);
            Bind(control, YesNoControl.PROPERTY_NO_CHECKED, noProperty);
        }
        #endregion

        #region Controls
        /// <summary>
        /// Gets the fields that show a property of the connector.
        /// </summary>
        protected abstract IEnumerable<Control> GetPropertyControls();

        /// <summary>
        /// Gets the field of each connector property that can be emphasized.
        /// </summary>
        protected abstract Dictionary<ConnectorPropertyType, Control> GetPropertyMapping();

        /// <summary>
        /// Text boxes, yes/no fields and combo boxes become read-only; anything else, such as radio
        /// buttons and check boxes, is disabled instead.
        /// </summary>
        private void SetReadOnly(bool readOnly)
        {
            foreach (Control control in GetPropertyControls())
            {
                if (control is TextBox)
                {
                    ((TextBox)control).ReadOnly = readOnly;
                }
                else if (control is YesNoControl)
                {
                    ((YesNoControl)control).ReadOnly = readOnly;
                }
                else if (control is CxComboBox)
                {
                    ((CxComboBox)control).ReadOnly = readOnly;
                }
                else
                {
                    control.Enabled = !readOnly;
                }
            }
        }

        private void RefreshEmphasize()
        {
            ControlEmphasisUtil.SetControlEmphasis(Connector != null ? Connector.EmphasizeProperties : null, GetPropertyMapping());
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Unregisters the view from its presenter.
        /// </summary>
        protected abstract void UnregisterPresenter();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are cleared first so the model no longer updates these controls, then
                // the handler and the presenter registration are dropped. When disposing is false,
                // only the base Dispose runs.
                ClearAllBindings();

                if (_connector != null)
                {
                    _connector.PropertyChanged -= Connector_PropertyChanged;
                }

                UnregisterPresenter();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Layout
        protected void AddRow(string text, Control control)
        {
            // RowCount++ yields the old count as the new row index: the first call uses row 0 and
            // leaves RowCount at 1.
            int row = tlpMain.RowCount++;
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Right, Text = text }, 0, row);
            tlpMain.Controls.Add(control, 1, row);
        }

        protected static TextBox NewTextBox(string name)
        {
            return new TextBox { Name = name, AccessibleName = name, BackColor = System.Drawing.Color.White, Width = 242 };
        }

        protected static CxComboBox NewComboBox(string name)
        {
            // Items must expose Key, which is shown, and Value, which SelectedValue returns.
            // DropDownList allows only listed choices.
            return new CxComboBox { Name = name, AccessibleName = name, DisplayMember = "Key", ValueMember = "Value", DrawMode = DrawMode.OwnerDrawFixed, DropDownStyle = ComboBoxStyle.DropDownList, Width = 242 };
        }

        protected static YesNoControl NewYesNoControl(string name)
        {
            return new YesNoControl { Name = name, AccessibleName = name, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = System.Drawing.Color.White };
        }

        protected static FlowLayoutPanel NewFlowPanel(params Control[] controls)
        {
            // Each radio group gets its own panel, because radio buttons in the same container
            // uncheck each other; separate panels keep the groups apart.
            var panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(0) };
            panel.Controls.AddRange(controls);
            return panel;
        }
        #endregion
    }
}
