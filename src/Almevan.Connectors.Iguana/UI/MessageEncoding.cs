/*
 * A user control for picking a message encoding and, when the host allows it, how 8-bit characters
 * are escaped in ACKs. At construction the combo box is filled from FileEncodingTypeUtil key/value
 * pairs. The host then reads and writes the public properties, or binds them to its own data
 * source through the Add...DataBindings methods. Two host-set availability flags and the checkbox
 * state decide, through RefreshVisibility, which escape controls are shown. Dispose unhooks the
 * two handlers and clears all bindings before disposing components.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI
{
    public partial class MessageEncoding : UserControl
    {
        //==========================================================================================
        #region Fields

        private bool _escape8BitCharInACKSettingAvailable;
        /// <summary>
        /// Both flags start false, so only the encoding combo box is visible until the host enables
        /// a setting.
        /// </summary>
        private bool _escapeCharacterMethodSettingsAvailable;

        #endregion


        //==========================================================================================
        #region Constructors

        public MessageEncoding()
        {
            InitializeComponent();

            // InitializeComponent must run first, because the controls do not exist before it;
            // RefreshVisibility then hides every escape control while both flags are false.
            InitializeDisplay();
            RefreshVisibility();
        }

        #endregion


        //==========================================================================================
        #region Event Handlers

        private void ckEscape8BitCharInACK_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Re-evaluates the escape radio buttons and text box, which depend on the checkbox
                // state.
                RefreshVisibility();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void txtEscapeChar_Enter(object sender, EventArgs e)
        {
            try
            {
                // Setting Checked raises CheckedChanged only when the value actually changes, so
                // RefreshVisibility is reached through that handler rather than called here.
                Escape8BitCharInACK = true;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion


        //==========================================================================================
        #region Properties

        [DefaultValue(false)]
        public bool Escape8BitCharInACKSettingAvailable
        {
            get { return _escape8BitCharInACKSettingAvailable; }
            set
            {
                _escape8BitCharInACKSettingAvailable = value;
                RefreshVisibility();
            }
        }

        [DefaultValue(false)]
        public bool EscapeCharacterMethodSettingsAvailable
        {
            get { return _escapeCharacterMethodSettingsAvailable; }
            set
            {
                _escapeCharacterMethodSettingsAvailable = value;
                RefreshVisibility();
            }
        }

        [DefaultValue(FileEncodingType.DoNotProcess)]
        public FileEncodingType SelectedFileEncodingType
        {
            // ValueMember is "Value", so SelectedValue is the enum value of the selected pair;
            // with no selected item the unboxing cast does not yield a value.
            get { return (FileEncodingType)cboMessageEncoding.SelectedValue; }
            set { cboMessageEncoding.SelectedValue = value; }
        }

        [DefaultValue(false)]
        public bool Escape8BitCharInACK
        {
            get { return ckEscape8BitCharInACK.Checked; }
            set { ckEscape8BitCharInACK.Checked = value; }
        }

        [DefaultValue(false)]
        public bool EscapeCharacterMethodAutomaticallySelected
        {
            get { return rbEscapeAutomatically.Checked; }
            set { rbEscapeAutomatically.Checked = value; }
        }

        [DefaultValue(false)]
        public bool EscapeCharacterMethodCustomSelected
        {
            get { return rbEscapeCustom.Checked; }
            set { rbEscapeCustom.Checked = value; }
        }

        [DefaultValue("")]
        public string EscapeChar
        {
            get { return txtEscapeChar.Text; }
            set { txtEscapeChar.Text = value; }
        }

        #endregion


        //==========================================================================================
        #region Methods

        public void ClearDataBindings()
        {
            cboMessageEncoding.DataBindings.Clear();
            ckEscape8BitCharInACK.DataBindings.Clear();
            rbEscapeAutomatically.DataBindings.Clear();
            rbEscapeCustom.DataBindings.Clear();
            txtEscapeChar.DataBindings.Clear();
        }

        public void AddSelectedFileEncodingTypeDataBindings(object dataSource, string dataMember)
        {
            // With OnValidation, the data source is updated when the combo box validates, for
            // example on losing focus, not on each change; formatting is disabled.
            cboMessageEncoding.DataBindings.Add("SelectedValue", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }

        public void AddEscape8BitCharDataBindings(object dataSource, string dataMember)
        {
            ckEscape8BitCharInACK.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }

        public void AddEscapeCharacterMethodAutomaticallySelectedDataBindings(object dataSource, string dataMember)
        {
            rbEscapeAutomatically.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }

        public void AddEscapeCharacterMethodCustomSelectedDataBindings(object dataSource, string dataMember)
        {
            rbEscapeCustom.DataBindings.Add("Checked", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }

        public void AddEscapeCharDataBindings(object dataSource, string dataMember)
        {
            txtEscapeChar.DataBindings.Add("Text", dataSource, dataMember, false, DataSourceUpdateMode.OnValidation);
        }

        public void RefreshEmphasize(HashSet<ChannelPropertyType> emphasizeProperties)
        {
            // GetPropertyMapping links only Msh8 to the encoding combo box, so that is the only
            // control emphasis can apply to.
            ControlEmphasisUtil.SetControlEmphasis(emphasizeProperties, GetPropertyMapping());
        }


        private void InitializeDisplay()
        {
            try
            {
                // The designer sets DisplayMember to "Key" and ValueMember to "Value", so each
                // pair's Key is shown and its Value is what SelectedValue holds.
                cboMessageEncoding.DataSource = FileEncodingTypeUtil.GetKVPs();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void RefreshVisibility()
        {
            try
            {
                // Suspending layout batches the four visibility changes into one layout pass; the
                // control is AutoSize with GrowAndShrink, so it resizes to the visible controls.
                SuspendLayout();
                ckEscape8BitCharInACK.Visible = Escape8BitCharInACKSettingAvailable;

                // The radio buttons and text box need all three conditions. For example, if the
                // checkbox is available and checked but EscapeCharacterMethodSettingsAvailable is
                // false, only the checkbox is shown.
                rbEscapeAutomatically.Visible = Escape8BitCharInACKSettingAvailable && Escape8BitCharInACK && EscapeCharacterMethodSettingsAvailable;
                rbEscapeCustom.Visible = Escape8BitCharInACKSettingAvailable && Escape8BitCharInACK && EscapeCharacterMethodSettingsAvailable;
                txtEscapeChar.Visible = Escape8BitCharInACKSettingAvailable && Escape8BitCharInACK && EscapeCharacterMethodSettingsAvailable;
                ResumeLayout();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private Dictionary<ChannelPropertyType, Control> GetPropertyMapping()
        {
            // A new dictionary is built on each call, so nothing is shared between
            // RefreshEmphasize calls.
            return new Dictionary<ChannelPropertyType, Control>
            {
                { ChannelPropertyType.Msh8, cboMessageEncoding },
            };
        }

        #endregion
    }
}
