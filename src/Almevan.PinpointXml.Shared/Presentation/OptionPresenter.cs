/*
 * Drives the options dialog. At registration it builds one AppSettings object from the
 * application's current settings and loads it into both the view's Config model and the
 * reference-specification child control. Edits in the child mark Config dirty. When the view
 * reports quit, the dialog result and the dirty flag decide whether the settings are written back
 * to the application context, sometimes after a Yes/No/Cancel question. Closed then reports
 * whether that write happened.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.PinpointXml.Shared.Presentation
{
    /// <summary>
    /// Presenter of the options of the XML search and filter.
    /// </summary>
    public class OptionPresenter : PresenterBase
    {
        #region Fields

        private IOptionView _view;
        private ResourceManager _resourceManager;
        private ReferenceSpecificationConfigurationControlPresenter _referenceSpecificationConfigurationPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the options are closed, saying whether they were saved.
        /// </summary>
        public event EventHandler<OptionClosedEventArgs> Closed;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view and loads the options into it.
        /// </summary>
        public void RegisterView(IOptionView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    // The handler is attached before the child presenter exists, so a quit is only
                    // handled once the whole registration has run.
                    _view.Quit_Clicked += View_Quit_Clicked;

                    _referenceSpecificationConfigurationPresenter = _view.ShowReferenceSpecificationConfiguration();
                    // The change handler is attached before Config and the child's data are set.
                    // If a change event is raised during DisplayData, it already finds Config in
                    // place and marks it dirty.
                    _referenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged += ReferenceSpecificationConfigurationPresenter_PropertyChanged;

                    // The same AppSettings instance is passed to both the Config model and the
                    // reference-specification model.
                    AppSettings appSettings = new AppSettings(Almevan.Shared.ApplicationContext.Instance.AppSettings);
                    _view.Config = new ConfigModel(appSettings);
                    _referenceSpecificationConfigurationPresenter.DisplayData(new Almevan.Shared.Xml.UI.Presentation.ReferenceSpecificationConfigurationModel(appSettings));
                }
            }
            catch (Exception ex)
            {
                // Registration failures are reported as notifications, not as technical errors.
                ManageException(ErrorType.Notify, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Quit_Clicked -= View_Quit_Clicked;
            }

            if (_referenceSpecificationConfigurationPresenter != null)
            {
                _referenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged -= ReferenceSpecificationConfigurationPresenter_PropertyChanged;
            }
        }

        #endregion

        #region Event handlers

        private void View_Quit_Clicked(object sender, QuitClickedEventArgs e)
        {
            try
            {
                bool saved = false;
                DialogResult dialogResult = e.DialogResult;

                // A clean model closes without saving, whatever the dialog result was; only dirty
                // settings can be written back.
                if (_view.Config.IsDirty)
                {
                    // On Abort with unsaved changes the user is asked. Yes is handled like OK and
                    // saves, No closes without saving, and Cancel or any other answer returns
                    // early, so the dialog stays open and Closed is not raised.
                    if (dialogResult == DialogResult.Abort)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlOption_CloseWithoutSaving");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblOption_CloseWithoutSaving");

                        switch (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel)))
                        {
                            case DialogResult.Yes:
                                dialogResult = DialogResult.OK;
                                break;
                            case DialogResult.No:
                                break;
                            default:
                                return;
                        }
                    }

                    // This is reached with OK either straight from the view or after a Yes above.
                    // Any other result, such as Cancel, closes without saving and without asking.
                    if (dialogResult == DialogResult.OK)
                    {
                        // The model's settings object replaces the application's settings as a
                        // whole.
                        Almevan.Shared.ApplicationContext.Instance.AppSettings = _view.Config.GetObjectFromModel();
                        saved = true;
                    }
                }

                // The dialog is closed before Closed is raised. saved is false unless the write
                // above ran.
                _view.CloseOption();
                Closed?.Invoke(this, new OptionClosedEventArgs(saved));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Notify, ex);
            }
        }

        private void ReferenceSpecificationConfigurationPresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change in the reference-specification control counts as an unsaved option
            // change, which makes the quit logic above save or ask.
            _view.Config.IsDirty = true;
        }

        #endregion
    }
}
