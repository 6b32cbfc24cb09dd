/*
 * A user control for editing reconnect settings: a combo box of reconnect modes, a count of
 * attempts and a delay in milliseconds. The constructor builds the controls and then fills the
 * combo, which shows each pair's Key and yields its Value. Changing the selection shows or hides
 * the count and delay fields. A host form binds its data through the Add methods, and Dispose
 * clears those bindings. RefreshEmphasize highlights whichever controls stand for the channel
 * properties it is given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI
{
    public partial class ReconnectSettings : UserControl
    {
        //==========================================================================================
        #region Constructors
        public ReconnectSettings()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because cboReconnect does not exist before
            // then.
            InitializeDisplay();
        }

        #endregion


        //==========================================================================================
        #region Events

        private void cboReconnect_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The delay label and field show for both Yes modes, but the count shows only for
                // the limited one. For example, Yes_Unlimited shows the delay and hides the count.
                lblInterval.Visible = MaxReconnectsType == MaxReconnectsType.Yes_With_Limit ||
                                      MaxReconnectsType == MaxReconnectsType.Yes_Unlimited;
                txtInterval.Visible = MaxReconnectsType == MaxReconnectsType.Yes_With_Limit ||
                                      MaxReconnectsType == MaxReconnectsType.Yes_Unlimited;
                txtTime.Visible = MaxReconnectsType == MaxReconnectsType.Yes_With_Limit;
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so a bad selection never escapes the
                // event handler.
                ErrorUtil.LogError(ex);
            }
        }
        #endregion


        //==========================================================================================
        #region Properties

        public MaxReconnectsType MaxReconnectsType
        {
            // With no item selected, SelectedValue is null and the enum cast throws. The handler
            // above catches and logs that case.
            get { return (MaxReconnectsType)cboReconnect.SelectedValue; }
            set { cboReconnect.SelectedValue = value; }
        }

        public string Time
        {
            get { return txtTime.Value; }
            set { txtTime.Value = value; }
        }

        public string Interval
        {
            get { return txtInterval.Value; }
            set { txtInterval.Value = value; }
        }

        #endregion


        //==========================================================================================
        #region Methods

        public void ClearDataBindings()
        {
            cboReconnect.DataBindings.Clear();
            txtTime.DataBindings.Clear();
            txtInterval.DataBindings.Clear();
        }

        public void AddMaxReconnectsTypeDataBinding(object dataSource, string dataMember)
        {
            // OnValidation writes to the data source when the control validates, not on every
            // change.
            cboReconnect.DataBindings.Add("SelectedValue", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }

        public void AddTimeDataBinding(object dataSource, string dataMember)
        {
            txtTime.DataBindings.Add("Text", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }

        public void AddIntervalDataBinding(object dataSource, string dataMember)
        {
            txtInterval.DataBindings.Add("Text", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }

        public void RefreshEmphasize(HashSet<ChannelPropertyType> emphasizeProperties)
        {
            // Emphasis is worked out from the mapping below, so each listed property type marks
            // its mapped control.
            ControlEmphasisUtil.SetControlEmphasis(emphasizeProperties, GetPropertyMapping());
        }

        private void InitializeDisplay()
        {
            try
            {
                // Each pair's Key is shown in the list and its Value becomes SelectedValue, as the
                // designer configures.
                cboReconnect.DataSource = MaxReconnectsTypeUtil.GetKVPs();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private Dictionary<ChannelPropertyType, Control> GetPropertyMapping()
        {
            // The same three controls serve the DB, server and local service settings. For
            // example, ReconnectToDb and ReconnectToServer both map to cboReconnect. A new
            // dictionary is built on each call.
            return new Dictionary<ChannelPropertyType, Control>
            {
                { ChannelPropertyType.ReconnectToDb, cboReconnect},
                { ChannelPropertyType.ReconnectToDbTime, txtTime},
                { ChannelPropertyType.ReconnectToDbDelay, txtInterval},
                { ChannelPropertyType.ReconnectToServer, cboReconnect},
                { ChannelPropertyType.ReconnectToServerTime, txtTime},
                { ChannelPropertyType.ReconnectToServerDelay, txtInterval},

                { ChannelPropertyType.LocalServiceReconnect, cboReconnect},
                { ChannelPropertyType.LocalServiceReconnectTime, txtTime},
                { ChannelPropertyType.LocalServiceReconnectDelay, txtInterval},
                };
        }
        #endregion
    }
}
