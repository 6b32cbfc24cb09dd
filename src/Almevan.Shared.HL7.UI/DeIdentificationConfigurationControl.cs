/*
 * A WinForms user control serves as the view for the presenter it receives. The constructor builds
 * the child controls and then registers itself with that presenter. Assigning a configuration
 * model binds the check boxes, path text box and save-frequency radio buttons two-way to the
 * model's properties. The control passes the model's PropertyChanged notifications and
 * browse-button clicks out through its own events. Disposal removes the bindings, the
 * subscriptions and the presenter registration.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.UI;

namespace Almevan.Shared.HL7.UI {
   #region DeIdentificationConfigurationControl CLASS
   public partial class DeIdentificationConfigurationControl : BaseControl, IDeIdentificationConfigurationControlView {

      #region Variables
      /// <summary>
      /// Set only by the constructor; the view registers with it on creation and unregisters from
      /// it on dispose.
      /// </summary>
      private DeIdentificationConfigurationControlPresenter _presenter = null;
      
      private DeIdentificationConfigurationModel _deIdentificationConfiguration = null;
      #endregion

      #region Constructors
      public DeIdentificationConfigurationControl(DeIdentificationConfigurationControlPresenter presenter) {
         _presenter = presenter;

         // Builds the child controls first, so they exist before the presenter receives the view.
         InitializeComponent();
         
         _presenter.RegisterView(this, Resource.ResourceManager);
      }
      #endregion

      #region Event handlers
      /// <summary>
      /// Relays the model's notification unchanged, so subscribers see the model as sender, not
      /// this control.
      /// </summary>
      private void deIdentificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e) {
         OnDeIdentificationConfiguration_PropertyChanged(sender, e);
      }
      private void btnBrowsePersistDeIdentificationContextPath_Click(object sender, EventArgs e) {
         OnBrowsePersistDeIdentificationContextPath_Clicked(sender, e);
      }
      #endregion

      #region Events
      public event EventHandler<PropertyChangedEventArgs> DeIdentificationConfiguration_PropertyChanged;
      public event EventHandler<EventArgs> BrowsePersistDeIdentificationContextPath_Clicked;
      #endregion

      #region Event raiser methods

      /// <summary>
      /// With no subscriber attached, the notification is dropped.
      /// </summary>
      protected void OnDeIdentificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e) {
         if (DeIdentificationConfiguration_PropertyChanged != null) {
            DeIdentificationConfiguration_PropertyChanged(sender, e);
         }
      }
      protected void OnBrowsePersistDeIdentificationContextPath_Clicked(object sender, EventArgs e) {
         if (BrowsePersistDeIdentificationContextPath_Clicked != null) {
            BrowsePersistDeIdentificationContextPath_Clicked(sender, e);
         }
      }

      #endregion
      
      #region Properties

      public DeIdentificationConfigurationModel DeIdentificationConfiguration {
         get {
            return _deIdentificationConfiguration;
         }
         set {
            // Detaches from the outgoing model so its changes no longer reach this view's
            // subscribers.
            if (_deIdentificationConfiguration != null) {
               _deIdentificationConfiguration.PropertyChanged -= deIdentificationConfiguration_PropertyChanged;
            }

            _deIdentificationConfiguration = value;
            // Must follow the assignment, because the rebinding reads the model back through the
            // DeIdentificationConfiguration getter.
            ResetDeIdentificationConfigurationBindings();

            if (_deIdentificationConfiguration != null) {
               _deIdentificationConfiguration.PropertyChanged += deIdentificationConfiguration_PropertyChanged;
            }
         }
      }

      #endregion

      #region Data binding methods
      
      /// <summary>
      /// Clears every binding the reset adds, including the two whose source is the persist check
      /// box rather than the model.
      /// </summary>
      private void ClearDeIdentificationConfigurationBindings() {
         this.chkGenerateValueOnEmptyField.DataBindings.Clear();
         this.chkIgnoreQuote.DataBindings.Clear();
         this.chkIncludeLeadingZeros.DataBindings.Clear();
         this.chkPersistDeIdentificationContext.DataBindings.Clear();
         this.txtPersistDeIdentificationContextPath.DataBindings.Clear();
         this.panPersistDeIdentificationContextPath.DataBindings.Clear();
         this.btnBrowsePersistDeIdentificationContextPath.DataBindings.Clear();
         this.radSaveFrequencyAlways.DataBindings.Clear();
         this.radSaveFrequencyOnce.DataBindings.Clear();
      }

      private void ResetDeIdentificationConfigurationBindings() {
         ClearDeIdentificationConfigurationBindings();

         // A null model leaves all these controls unbound.
         if (DeIdentificationConfiguration != null) {
            // OnPropertyChanged writes each edit to the model as soon as the control's value
            // changes, not only when the control is validated.
            this.chkGenerateValueOnEmptyField.DataBindings.Add("Checked", DeIdentificationConfiguration, "GenerateValueOnEmptyField", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkIgnoreQuote.DataBindings.Add("Checked", DeIdentificationConfiguration, "IgnoreQuote", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkIncludeLeadingZeros.DataBindings.Add("Checked", DeIdentificationConfiguration, "IncludeLeadingZeros", false, DataSourceUpdateMode.OnPropertyChanged);
            this.chkPersistDeIdentificationContext.DataBindings.Add("Checked", DeIdentificationConfiguration, "PersistDeIdentificationContext", false, DataSourceUpdateMode.OnPropertyChanged);
            this.txtPersistDeIdentificationContextPath.DataBindings.Add("Text", DeIdentificationConfiguration, "PersistDeIdentificationContextPath", false, DataSourceUpdateMode.OnPropertyChanged);
            // The path panel's Enabled and the browse button's Visible follow the persist check
            // box; Never stops them writing back to it. For example, unchecking persistence
            // disables the panel and hides the button.
            this.panPersistDeIdentificationContextPath.DataBindings.Add("Enabled", this.chkPersistDeIdentificationContext, "Checked", false, DataSourceUpdateMode.Never);
            this.btnBrowsePersistDeIdentificationContextPath.DataBindings.Add("Visible", this.chkPersistDeIdentificationContext, "Checked", false, DataSourceUpdateMode.Never);
            // Each radio button is bound to its own boolean on the model, not to a shared choice
            // value.
            this.radSaveFrequencyAlways.DataBindings.Add("Checked", DeIdentificationConfiguration, "SaveFrequencyAlwaysSelected", false, DataSourceUpdateMode.OnPropertyChanged);
            this.radSaveFrequencyOnce.DataBindings.Add("Checked", DeIdentificationConfiguration, "SaveFrequencyOnceSelected", false, DataSourceUpdateMode.OnPropertyChanged);
         }
      }
      #endregion

      /// <summary>
      /// Runs managed cleanup only when disposing is true; the empty catch stops a failure in
      /// unbinding or unregistering from skipping the disposal of the components container.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing) {
            try {
               ClearDeIdentificationConfigurationBindings();
               btnBrowsePersistDeIdentificationContextPath.Click -= btnBrowsePersistDeIdentificationContextPath_Click;

               if (_deIdentificationConfiguration != null) {
                  _deIdentificationConfiguration.PropertyChanged -= deIdentificationConfiguration_PropertyChanged;
               }

               if (_presenter != null) {
                  _presenter.UnregisterView();
               }
            }
            catch {
            }

            if (components != null) {
               components.Dispose();
            }
         }
         
         // Runs for both the disposing and the finalizer paths.
         base.Dispose(disposing);
      }
   }
   #endregion
}
