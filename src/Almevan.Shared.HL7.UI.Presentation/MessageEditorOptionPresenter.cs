/*
 * Runs the message editor options dialog. On registration it hooks the view's change and quit
 * events and asks the view to show three child option presenters. It then subscribes to each
 * child's property-change event and loads the current application settings into a model and into
 * each child. Any change in a child marks the shared model dirty. On quit, a dirty model is
 * written back as the application settings when the result is OK, or Abort confirmed with Yes; the
 * dialog then closes and Closed reports whether that write happened.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;
using System.Windows.Forms;
using System.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageEditorOptionPresenter : PresenterBase
    {
        #region Services

        /// <summary>
        /// Assigned only after the base registration succeeds; the event handlers below use it
        /// without a null check.
        /// </summary>
        private IMessageEditorOptionView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        public event EventHandler<OptionClosedEventArgs> Closed;

        #endregion

        #region Children presenter

        /// <summary>
        /// The three children are obtained from the view's Show methods during registration, not
        /// created here.
        /// </summary>
        private MessageDelimitersOptionControlPresenter _messageDelimitersOptionPresenter;
        private SearchAndFilterConfigurationControlPresenter _searchAndFilterConfigurationPresenter;
        private DeIdentificationConfigurationControlPresenter _deIdentificationConfigurationPresenter;

        #endregion

        #region Methods

        /// <summary>
        /// Order matters: the children must exist before DisplayData runs, because DisplayData
        /// passes the settings to each of them. Any exception goes to ManageException at low
        /// severity, so a failure partway can leave some handlers attached and some children unset.
        /// </summary>
        public void RegisterView(IMessageEditorOptionView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // When the base does not mark the view as registered, nothing is stored or
                // subscribed and _view stays null.
                if (base.IsViewRegistered == true)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.MessageEditorOption_PropertyChanged += View_MessageEditorOption_PropertyChanged;
                    _view.Quit_Clicked += View_Quit_Clicked;

                    _messageDelimitersOptionPresenter = _view.ShowMessageDelimitersOption();
                    _messageDelimitersOptionPresenter.MessageDelimitersOption_PropertyChanged += MessageDelimitersOptionPresenter_MessageDelimitersOption_PropertyChanged;
                    _searchAndFilterConfigurationPresenter = _view.ShowSearchAndFilterConfiguration();
                    _searchAndFilterConfigurationPresenter.SearchAndFilterConfiguration_PropertyChanged += SearchAndFilterConfigurationPresenter_SearchAndFilterConfiguration_PropertyChanged;
                    _deIdentificationConfigurationPresenter = _view.ShowDeIdentificationConfiguration();
                    _deIdentificationConfigurationPresenter.DeIdentificationConfiguration_PropertyChanged += DeIdentificationConfigurationPresenter_DeIdentificationConfiguration_PropertyChanged;
                    DisplayData();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }

        /// <summary>
        /// Every reference is null-checked, so this can be called even after a failed or skipped
        /// registration; any exception is silently swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.MessageEditorOption_PropertyChanged -= View_MessageEditorOption_PropertyChanged;
                    _view.Quit_Clicked -= View_Quit_Clicked;
                }

                if (_messageDelimitersOptionPresenter != null)
                {
                    _messageDelimitersOptionPresenter.MessageDelimitersOption_PropertyChanged -= MessageDelimitersOptionPresenter_MessageDelimitersOption_PropertyChanged;
                }

                if (_searchAndFilterConfigurationPresenter != null)
                {
                    _searchAndFilterConfigurationPresenter.SearchAndFilterConfiguration_PropertyChanged -= SearchAndFilterConfigurationPresenter_SearchAndFilterConfiguration_PropertyChanged;
                }

                if (_deIdentificationConfigurationPresenter != null)
                {
                    _deIdentificationConfigurationPresenter.DeIdentificationConfiguration_PropertyChanged -= DeIdentificationConfigurationPresenter_DeIdentificationConfiguration_PropertyChanged;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region View Events

        private void View_MessageEditorOption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Decides whether to save, close silently or stay open, based on the dirty flag and the
        /// view's DialogResult.
        /// </summary>
        private void View_Quit_Clicked(object sender, QuitClickedEventArgs e)
        {
            try
            {
                // Stays false unless the settings are actually written; this is the value reported
                // through Closed.
                bool boolIsChanges = false;
                var result = e.DialogResult;

                // A clean model skips both the prompt and the save, whatever the DialogResult, and
                // goes straight to closing.
                if (this._view.MessageEditorOptionModel.IsDirty == true)
                {
                    // For Abort with unsaved changes, a Yes/No/Cancel question is shown. Yes
                    // becomes OK, so the changes are saved. No keeps Abort, so the dialog closes
                    // without saving. Any other answer returns early, leaving the dialog open and
                    // Closed not raised.
                    if (result == DialogResult.Abort)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlOption_CloseWithoutSaving");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblOption_CloseWithoutSaving");

                        DialogResult questionResult = this._view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel));

                        switch (questionResult)
                        {
                            case DialogResult.Yes:
                                result = DialogResult.OK;
                                break;
                            case DialogResult.No:
                                break;
                            default: //Cancel
                                return;
                        }
                    }

                    // Reached with OK either directly from the view or from a confirmed Yes; any
                    // other result closes the dialog and discards the edits.
                    if (result == DialogResult.OK)
                    {
                        _view.ShowSavingIcon();
                        // If building or assigning the settings throws, HideSavingIcon is skipped,
                        // the dialog stays open and the exception goes to ManageException.
                        ApplicationContext.Instance.AppSettings = _view.MessageEditorOptionModel.GetObjectFromModel();
                        _view.HideSavingIcon();

                        boolIsChanges = true;
                    }
                }

                _view.CloseMessageEditorOption();
                OnClosed(new OptionClosedEventArgs(boolIsChanges));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }

        /// <summary>
        /// This and the two handlers below only flag the shared model as dirty; sender and
        /// arguments are ignored.
        /// </summary>
        void MessageDelimitersOptionPresenter_MessageDelimitersOption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                _view.MessageEditorOptionModel.IsDirty = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }

        private void SearchAndFilterConfigurationPresenter_SearchAndFilterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                _view.MessageEditorOptionModel.IsDirty = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }

        void DeIdentificationConfigurationPresenter_DeIdentificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                _view.MessageEditorOptionModel.IsDirty = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Low, ex);
            }
        }

        #endregion

        #region OnClosed

        /// <summary>
        /// Raised synchronously, and only when something is subscribed.
        /// </summary>
        protected void OnClosed(OptionClosedEventArgs e)
        {
            if (Closed != null)
                Closed(this, e);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds a new AppSettings from ApplicationContext's current settings. The model and all
        /// three children receive this same instance, and the global settings are replaced only by
        /// the save in View_Quit_Clicked.
        /// </summary>
        private void DisplayData()
        {
            try
            {
                _view.ShowLoadingIcon();
                AppSettings appSettings = new AppSettings(ApplicationContext.Instance.AppSettings);
                _view.HideLoadingIcon();

                _view.MessageEditorOptionModel = new MessageEditorOptionModel(appSettings);

                _messageDelimitersOptionPresenter.DisplayData(appSettings);
                _searchAndFilterConfigurationPresenter.DisplayData(appSettings);
                _deIdentificationConfigurationPresenter.DisplayData(appSettings);
            }
            catch (Exception ex)
            {
                // Also hidden here because the failure may occur after ShowLoadingIcon but before
                // the normal HideLoadingIcon call.
                _view.HideLoadingIcon();

                ManageException(ErrorType.Low, ex);
            }
        }

        #endregion
    }
}
