/*
 * Lets a user edit message generator options: whether empty fields get a generated value, which
 * file encoding to use, and a reference specification tab filled with a control supplied through
 * the host interface. The constructor builds the designer controls and then registers this control
 * as the presenter's view. Each assignment of MessageGeneratorOptions rebinds the checkbox and
 * rebuilds the encoding list. After that, choosing an encoding writes it to FileEncoding, and
 * typing a name and pressing Return adds it to the list. Dispose detaches the handlers,
 * unregisters the view and clears the bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.UI;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;


namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// UserControl for editing messge generator options
    /// </summary>
    public partial class MessageGeneratorOptionsControl : GenericDialogControl, IMessageGeneratorOptionsControlView, IReferenceSpecificationConfigurationControlHost
    {
        #region Members

        private MessageGeneratorOptionsControlPresenter _presenter = null;
        /// <summary>
        /// Options object that the checkbox binding and the encoding combo read and write; it stays
        /// null until the property is assigned.
        /// </summary>
        private MessageGeneratorOptionsModel _messageGeneratorOptions = null;
        
        #endregion


        #region Constructor
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public MessageGeneratorOptionsControl(MessageGeneratorOptionsControlPresenter presenter)
        {
            _presenter = presenter;
            // Runs before RegisterView so the designer-created controls already exist when the
            // presenter receives this view.
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        
        #region Properties

        public MessageGeneratorOptionsModel MessageGeneratorOptions
        {
            get { return _messageGeneratorOptions; }
            set 
            { 
                _messageGeneratorOptions = value; 
                // Every assignment rebuilds all bindings and the encoding list for the new object;
                // errors inside are logged there, not thrown.
                ResetAllBindings();
            }
        }
        
        #endregion


        #region Event handlers

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                CloseForm();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel closes the form exactly as OK does, so edits the bindings already wrote
                // into the model are kept.
                CloseForm();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void cboEncoding_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Return with non-empty text counts; typing "utf-16" and pressing Return
                // selects it, or adds it first if the list lacks it.
                if (e.KeyCode == Keys.Return && !String.IsNullOrEmpty(cboEncoding.Text))
                {
                    AddAndSelectCustomEncoding(cboEncoding.Text);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void cboEncoding_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (MessageGeneratorOptions != null)
                {
                    // SelectedValue is the pair's Value because ValueMember is "Value"; the
                    // as-cast yields null for anything not a string.
                    MessageGeneratorOptions.FileEncoding = cboEncoding.SelectedValue as String;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        
        #region Methods

        #region IReferenceSpecificationConfigurationControlHost

        /// <summary>
        /// Display profile configuration control
        /// </summary>
        public ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfigurationControl()
        {
            // Passes this control as the host; the navigation manager returns the presenter of the
            // configuration control it shows.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowReferenceSpecificationConfiguration(this);
        }

        /// <summary>
        /// Add profile configuration control
        /// </summary>
        public void AddReferenceSpecificationConfigurationControl(Control newControl)
        {
            try
            {
                // Clearing first keeps at most one configuration control on the tab when this is
                // called again.
                tabPageReferenceSpecification.Controls.Clear();
                newControl.Dock = DockStyle.Fill;
                tabPageReferenceSpecification.Controls.Add(newControl);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion


        #region Data Bindings

        private void ClearAllBindings()
        {
            try
            {
                ckGenerateValueOnEmptyField.DataBindings.Clear();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ResetAllBindings()
        {
            try
            {
                ClearAllBindings();
                ckGenerateValueOnEmptyField.DataBindings.Add("Checked", MessageGeneratorOptions, "GenerateValueOnEmptyField", false, DataSourceUpdateMode.OnPropertyChanged);

                // Detached while the list is rebuilt, because assigning DataSource changes the
                // selection and would otherwise overwrite FileEncoding before it is read on the
                // next step.
                cboEncoding.SelectedValueChanged -= new EventHandler(cboEncoding_SelectedValueChanged);
                // DropDown style allows free typing, so encodings outside the list can be entered.
                cboEncoding.DropDownStyle = ComboBoxStyle.DropDown;
                cboEncoding.DisplayMember = "Key";
                cboEncoding.ValueMember = "Value";
                // A BindingList lets the Insert in AddAndSelectCustomEncoding show up in the combo
                // at once.
                cboEncoding.DataSource = new System.ComponentModel.BindingList<KeyValuePair<string, string>>(EncodingUtil.GetEncodingList(false, true));
                AddAndSelectCustomEncoding(MessageGeneratorOptions.FileEncoding);                
                cboEncoding.SelectedValueChanged += new EventHandler(cboEncoding_SelectedValueChanged);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void AddAndSelectCustomEncoding(string encoding)
        {
            try
            {
                var encodingList = (System.ComponentModel.BindingList<KeyValuePair<string, string>>)cboEncoding.DataSource;
                // Matches on Value ignoring case; with no match the default pair, whose Key and
                // Value are null, comes back and the check below detects it.
                var keyValue = encodingList.FirstOrDefault(x => x.Value.Equals(encoding, StringComparison.InvariantCultureIgnoreCase));

                // if encoding is not in list, add it
                if (keyValue.Equals(default(KeyValuePair<string, string>)))
                {
                    // Key is shown upper-case and Value stored lower-case, so "Latin-x" becomes
                    // ("LATIN-X", "latin-x"), inserted at the top.
                    keyValue = new KeyValuePair<string, string>(encoding.ToUpper(), encoding.ToLower());
                    encodingList.Insert(0,keyValue);
                }
                // When the handler is attached (the Return-key path), this selection fires
                // SelectedValueChanged and stores the value in FileEncoding.
                cboEncoding.SelectedItem = keyValue;                
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Presenter

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //close event
                btnOK.Click -= new EventHandler(btnOK_Click);
                btnCancel.Click -= new EventHandler(btnCancel_Click);
                cboEncoding.KeyUp -= new KeyEventHandler(cboEncoding_KeyUp);
                // Handlers are removed before the presenter is released so no event reaches the
                // model during teardown.
                cboEncoding.SelectedValueChanged -= new EventHandler(cboEncoding_SelectedValueChanged);
                
                // presenter operations
                if (_presenter != null)
                {
                    _presenter.UnregisterView();
                }
                // Removes the checkbox binding so the control no longer holds a reference to the
                // options object.
                ClearAllBindings();

                //Dispose of self
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true, so the base class always gets its own
            // cleanup.
            base.Dispose(disposing);
        }

        #endregion
        
        #endregion
    }
}
