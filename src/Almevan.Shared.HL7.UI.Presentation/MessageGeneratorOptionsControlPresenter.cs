/*
 * Presenter that binds an options view to a model built from the application settings.
 * RegisterView wires the parent-form close handler and gets a child presenter from the view.
 * DisplayData relies on both, so it must run after registration. DisplayData builds the model,
 * gives it to the view, watches its property changes and passes it to the child presenter. When
 * the parent form closes with OK, the model is written back to
 * ApplicationContext.Instance.AppSettings and Options_Changed is raised. UnregisterView removes
 * both subscriptions.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageGeneratorOptionsControlPresenter : PresenterBase
    {

        #region P U B L I C   M E M B E R S

        #region Events

        /// <summary>
        /// Raised only when the parent form closes with OK, carrying the same model instance the
        /// view holds.
        /// </summary>
        public event EventHandler<ObjectEventArgs<MessageGeneratorOptionsModel>> Options_Changed;

        #endregion

        #region Methods

        //************************************************************************
        //************************************************************************
        public void RegisterView(IMessageGeneratorOptionsControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Fields are assigned and handlers attached only when the base class reports the
                // view as registered.
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.ParentForm_Closed += View_ParentForm_Closed;
                    // The view creates the child control and returns its presenter, which
                    // DisplayData later feeds with the model.
                    _referenceSpecificationConfigurationPresenter = _view.ShowReferenceSpecificationConfigurationControl();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        //************************************************************************
        //************************************************************************
        public void UnregisterView()
        {
            // Any failure while detaching handlers is swallowed, so unregistering never raises an
            // error to the caller.
            try
            {
                if (_view != null)
                {
                    _view.ParentForm_Closed -= View_ParentForm_Closed;
                    // The model is null until DisplayData has assigned one, so there may be no
                    // PropertyChanged subscription to remove.
                    if (_view.MessageGeneratorOptions != null)
                    {
                        _view.MessageGeneratorOptions.PropertyChanged -= View_MessageGeneratorOptions_PropertyChanged;
                    }
                }
            }
            catch
            {
                // Do nothing
            }
        }

        //************************************************************************
        /// <summary>
        /// Display the message generator options.
        /// Access the application settings from the ApplicationContext.Instance.AppSettings.
        /// </summary>
        //************************************************************************
        public void DisplayData()
        {
            try
            {
                _view.ShowLoadingIcon();

                //Get info from the application settings
                var appSettings = new AppSettings(ApplicationContext.Instance.AppSettings);
                var messageGeneratorOptionsModel = new MessageGeneratorOptionsModel(appSettings);

                _view.MessageGeneratorOptions = messageGeneratorOptionsModel;

                // The subscription is on the model instance. UnregisterView detaches from
                // whichever model the view holds at that time.
                _view.MessageGeneratorOptions.PropertyChanged += View_MessageGeneratorOptions_PropertyChanged;

                // The child presenter gets the same instance, so its edits are what the close
                // handler later saves.
                _referenceSpecificationConfigurationPresenter.DisplayData(messageGeneratorOptionsModel);
                _view.HideLoadingIcon();
            }
            catch (Exception ex)
            {
                // The loading icon is hidden on failure too, so it is not left showing after an
                // error.
                _view.HideLoadingIcon();
                ManageException(ErrorType.FatalError, ex);
            }
        }

        #endregion

        #endregion

        #region P R I V A T E   M E M B E R S

        private IMessageGeneratorOptionsControlView _view;
        private ResourceManager _resourceManager;
        private ReferenceSpecificationConfigurationControlPresenter _referenceSpecificationConfigurationPresenter;

        //************************************************************************
        //************************************************************************
        private void View_ParentForm_Closed(object sender, DialogResultEventArgs e)
        {
            try
            {
                // Any other result, such as Cancel, discards the edits and leaves the settings
                // unchanged.
                if (e.DialogResult == DialogResult.OK)
                {
                    // The global settings are replaced before the event is raised, so
                    // Options_Changed handlers already see the new values.
                    ApplicationContext.Instance.AppSettings = _view.MessageGeneratorOptions.GetObjectFromModel();
                    OnOptions_Changed(new ObjectEventArgs<MessageGeneratorOptionsModel>(_view.MessageGeneratorOptions));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        //************************************************************************
        //************************************************************************
        private void View_MessageGeneratorOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only FileEncoding changes are checked. If a user types a name that EncodingUtil
                // rejects, a validation error is reported and the value is reset to "utf-8".
                if (e.PropertyName == "FileEncoding" && !EncodingUtil.IsEncodingValid(_view.MessageGeneratorOptions.FileEncoding))
                {
                    ManageException(ErrorType.ValidationError,
                        "ttlMessageGeneratorOptionCustomEncodingNotSupported",
                        "lblMessageGeneratorOptionCustomEncodingNotSupported",
                        (Exception)null);
                    _view.MessageGeneratorOptions.FileEncoding = "utf-8";
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.FatalError, ex);
            }
        }

        //************************************************************************
        /// <summary>
        /// Raise the <code>Options_Changed</code> event with the specified object parameter.
        /// </summary>
        /// <param name="e">The event arguments parameters.</param>
        //************************************************************************
        protected void OnOptions_Changed(ObjectEventArgs<MessageGeneratorOptionsModel> e)
        {
            // With no subscribers the delegate is null, and invoking it would throw.
            if (Options_Changed != null)
            {
                Options_Changed(this, e);
            }
        }


        #endregion
    }
}
