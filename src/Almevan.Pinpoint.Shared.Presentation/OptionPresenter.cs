/*
 * Drives the options dialog. On registration it subscribes to the view and to three child
 * presenters that the view creates, then loads the application settings into the view and those
 * children. Relevant child changes mark the view's ConfigModel as changed. On quit, a changed
 * config is saved to ApplicationContext or discarded, possibly after asking the user. The view is
 * then closed and Closed reports whether settings were applied. UnregisterView detaches every
 * handler.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Pinpoint.Shared.Presentation
{
    public class OptionPresenter : PresenterBase
    {
        #region Private Property

        private IOptionView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// These child presenters are returned by the view during registration and stay null until
        /// then, which UnregisterView checks for.
        /// </summary>
        private ReferenceSpecificationConfigurationControlPresenter _referenceSpecificationConfigurationPresenter;
        private MessageDelimitersOptionControlPresenter _messageDelimitersOptionPresenter;
        private SearchAndFilterConfigurationControlPresenter _searchAndFilterConfigurationPresenter;

        #endregion

        #region Events

        public event EventHandler<OptionClosedEventArgs> Closed;

        #endregion

        #region Override Methods

        /// <summary>
        /// Event wiring and loading run only if the base class reports the view as registered. The
        /// child presenters must exist before LoadConfigFile, because it calls DisplayData on all
        /// three. Any exception is reported as critical instead of being thrown.
        /// </summary>
        public void RegisterView(IOptionView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    //subscribe to the the view events 
                    _view.Config_PropertyChanged += View_Config_PropertyChanged;
                    _view.Quit_Clicked += View_Quit_Clicked;
                    _view.ResetHiddenTips_Clicked += View_ResetHiddenTips_Clicked;

                    // Each Show call returns a child presenter that LoadConfigFile later fills and
                    // whose change notifications set HasChanged.
                    _referenceSpecificationConfigurationPresenter = _view.ShowReferenceSpecificationConfiguration();
                    _referenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged += ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged;

                    _messageDelimitersOptionPresenter = _view.ShowMessageDelimitersOption();
                    _messageDelimitersOptionPresenter.MessageDelimitersOption_PropertyChanged += MessageDelimitersOptionPresenter_MessageDelimitersOption_PropertyChanged;

                    _searchAndFilterConfigurationPresenter = _view.ShowSearchAndFilterConfiguration();
                    _searchAndFilterConfigurationPresenter.SearchAndFilterConfiguration_PropertyChanged += SearchAndFilterConfigurationPresenter_SearchAndFilterConfiguration_PropertyChanged;

                    LoadConfigFile();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// The null checks let this run when registration failed partway or never happened.
        /// Exceptions are swallowed so teardown cannot fail.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                //unsubscribe to the the view events 
                if (_view != null)
                {
                    _view.Config_PropertyChanged -= View_Config_PropertyChanged;
                    _view.Quit_Clicked -= View_Quit_Clicked;
                    _view.ResetHiddenTips_Clicked -= View_ResetHiddenTips_Clicked;
                }
                if (_referenceSpecificationConfigurationPresenter != null)
                {
                    _referenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged -= ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged;
                }
                if (_messageDelimitersOptionPresenter != null)
                {
                    _messageDelimitersOptionPresenter.MessageDelimitersOption_PropertyChanged -= MessageDelimitersOptionPresenter_MessageDelimitersOption_PropertyChanged;
                }
                if (_searchAndFilterConfigurationPresenter != null)
                {
                    _searchAndFilterConfigurationPresenter.SearchAndFilterConfiguration_PropertyChanged -= SearchAndFilterConfigurationPresenter_SearchAndFilterConfiguration_PropertyChanged;
                }
            }
            catch
            {
                //do nothing
            }
        }

        #endregion

        #region View Events

        private void View_Config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// With unsaved changes and Abort, the user is asked Yes/No/Cancel. Yes turns the result
        /// into OK, which saves. No keeps Abort, which discards. Anything else returns and leaves
        /// the dialog open. An unchanged config saves nothing, whatever the result. For example,
        /// with HasChanged true and Abort, answering Yes sets dr to OK, the settings are saved, and
        /// Closed is raised with true.
        /// </summary>
        private void View_Quit_Clicked(object sender, QuitClickedEventArgs e)
        {
            try
            {
                var changeApplied = false;

                var dr = e.DialogResult;

                if (_view.Config.HasChanged)
                {
                    if (dr == System.Windows.Forms.DialogResult.Abort)
                    {
                        var title = ResourceUtil.GetResource(_resourceManager, "ttlOption_CloseWithoutSaving");
                        var msg = ResourceUtil.GetResource(_resourceManager, "lblOption_CloseWithoutSaving");

                        var result = _view.ShowQuestion(new QuestionMessage(title, msg, MessageBoxButton.YesNoCancel));

                        switch (result)
                        {
                            case System.Windows.Forms.DialogResult.No:
                                break;

                            case System.Windows.Forms.DialogResult.Yes:
                                dr = System.Windows.Forms.DialogResult.OK;
                                break;

                            default: //Cancel
                                //close("cancel") pressed -> escape close window
                                return;
                        }
                    }

                    // This is reached with OK either directly or after a Yes answer, and it
                    // replaces the application-wide settings with the model's converted object.
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        _view.ShowSavingIcon();

                        ApplicationContext.Instance.AppSettings = _view.Config.GetObjectFromModel();

                        _view.HideSavingIcon();
                        changeApplied = true;
                    }
                }

                // Closing and raising Closed happen on every path except Cancel, with
                // changeApplied false unless the save ran.
                _view.CloseOption();

                OnClosed(new OptionClosedEventArgs(changeApplied));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        private void View_ResetHiddenTips_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The list from the config is cleared and then assigned back through the
                // HiddenToolTips setter rather than only mutated in place.
                var hiddenToolTips = _view.Config.HiddenToolTips;
                hiddenToolTips.Clear();
                _view.Config.HiddenToolTips = hiddenToolTips;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        #endregion

        #region Private Methods

        private void ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Any property change from the reference specification presenter marks the config
                // changed, so quitting with Abort will prompt.
                _view.Config.HasChanged = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }


        private void MessageDelimitersOptionPresenter_MessageDelimitersOption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {

                // Only these encoding and delimiter property names mark the config changed. For
                // example, a UseRegexSegmentEndingDelimiter change sets HasChanged, while any name
                // not listed here leaves it as it was.
                if (e.PropertyName == "HL7ParserDefaultEncoding"
                    || e.PropertyName == "MessageBeginningDelimiterRegex"
                    || e.PropertyName == "UseRegexMessageBeginningDelimiter"
                    || e.PropertyName == "MessageEndingDelimiterRegex"
                    || e.PropertyName == "UseRegexMessageEndingDelimiter"
                    || e.PropertyName == "SegmentEndingDelimiterRegex"
                    || e.PropertyName == "UseRegexSegmentEndingDelimiter")
                {
                    _view.Config.HasChanged = true;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        private void SearchAndFilterConfigurationPresenter_SearchAndFilterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Like the reference specification handler, every notification from this presenter
                // marks the config changed.
                _view.Config.HasChanged = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Raise the Closed event
        /// </summary>
        /// <param name="e"></param>
        private void OnClosed(OptionClosedEventArgs e)
        {
            // The null-conditional invoke skips raising the event when nobody has subscribed.
            Closed?.Invoke(this, e);
        }

        /// <summary>
        /// Builds one AppSettings from the application's current settings and passes that same
        /// instance to the view's ConfigModel and to all three child presenters.
        /// </summary>
        private void LoadConfigFile()
        {
            try
            {
                _view.ShowLoadingIcon();

                var settings = new AppSettings(ApplicationContext.Instance.AppSettings);

                _view.HideLoadingIcon();

                _view.Config = new ConfigModel(settings);


                _referenceSpecificationConfigurationPresenter.DisplayData(new Almevan.Shared.HL7.UI.Presentation.ReferenceSpecificationConfigurationModel(settings));
                _messageDelimitersOptionPresenter.DisplayData(settings);
                _searchAndFilterConfigurationPresenter.DisplayData(settings);

            }
            catch (Exception ex)
            {
                // The loading icon is hidden here too, because the exception may occur after
                // ShowLoadingIcon and before the normal hide.
                _view.HideLoadingIcon();
                ManageException(ErrorType.Critical, ex);
            }
        }


        #endregion
    }

}
