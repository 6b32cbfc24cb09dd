/*
 * Runs an options dialog: registering a view hooks its quit and reset-tips events, asks the view
 * to show three sub-presenters (reference specification, message delimiters, de-identification),
 * subscribes to their change events, then loads the settings. Settings are built from
 * ApplicationContext.Instance.AppSettings and handed to the view as a ConfigModel and to each
 * sub-presenter. Sub-presenter change events set Config.HasChanged, which the quit handler reads
 * to decide whether to prompt and whether to write the model back to the application context.
 * Closing raises Closed with a flag telling whether settings were saved, and UnregisterView
 * detaches the same handlers.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using System.Resources;
using Almevan.Shared.Util;
using System.ComponentModel;
using Almevan.Shared;
using System.Windows.Forms;
using Almevan.Cloak.Common.Presentation;

namespace Almevan.Cloak.Shared.Presentation
{
    public class OptionPresenter : PresenterBase
    {
        /// <summary>
        /// Assigned only once base.RegisterView reports IsViewRegistered; the handlers below read
        /// it without null checks, so they depend on that registration having succeeded.
        /// </summary>
        private IOptionView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// These sub-presenters come from the view's Show calls and are kept so LoadConfigFile can
        /// push data into them and UnregisterView can detach from their events.
        /// </summary>
        private ReferenceSpecificationConfigurationControlPresenter _referenceSpecificationConfigurationPresenter;
        private MessageDelimitersOptionControlPresenter _messageDelimitersOptionPresenter;
        private DeIdentificationConfigurationControlPresenter _deIdentificationConfigurationPresenter;

        public event EventHandler<OptionClosedEventArgs> Closed;

        /// <summary>
        /// Any exception during wiring or loading goes to ManageException as Critical, so
        /// registration can stop partway with only some handlers attached.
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

                    _view.Config_PropertyChanged += View_Config_PropertyChanged;
                    _view.Quit_Clicked += View_Quit_Clicked;
                    _view.ResetHiddenTips_Clicked += View_ResetHiddenTips_Clicked;

                    // Reference Specification Configuration group
                    _referenceSpecificationConfigurationPresenter = _view.ShowReferenceSpecificationConfiguration();
                    _referenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged);

                    // MLLP Options group
                    _messageDelimitersOptionPresenter = _view.ShowMessageDelimitersOption();
                    _messageDelimitersOptionPresenter.MessageDelimitersOption_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(MessageDelimitersOptionPresenter_MessageDelimitersOption_PropertyChanged);

                    // De-Identification Configuration group
                    _deIdentificationConfigurationPresenter = _view.ShowDeIdentificationConfiguration();
                    _deIdentificationConfigurationPresenter.DeIdentificationConfiguration_PropertyChanged += DeIdentificationConfigurationPresenter_DeIdentificationConfiguration_PropertyChanged;

                    // Must come after the three Show calls, because LoadConfigFile calls
                    // DisplayData on each sub-presenter field.
                    LoadConfigFile();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Each subscriber is checked for null separately, so this also works after a registration
        /// that stopped partway; exceptions are swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Config_PropertyChanged -= View_Config_PropertyChanged;
                    _view.Quit_Clicked -= View_Quit_Clicked;
                    _view.ResetHiddenTips_Clicked -= View_ResetHiddenTips_Clicked;
                }

                if (_referenceSpecificationConfigurationPresenter != null)
                {
                    // Removing a freshly created delegate works because delegate equality compares
                    // target and method, not instance.
                    _referenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged);
                }

                if (_messageDelimitersOptionPresenter != null)
                {
                    _messageDelimitersOptionPresenter.MessageDelimitersOption_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(MessageDelimitersOptionPresenter_MessageDelimitersOption_PropertyChanged);
                }

                if (_deIdentificationConfigurationPresenter != null)
                {
                    _deIdentificationConfigurationPresenter.DeIdentificationConfiguration_PropertyChanged -= DeIdentificationConfigurationPresenter_DeIdentificationConfiguration_PropertyChanged;
                }
            }
            catch { }
        }

        /// <summary>
        /// Changes raised by the view's own config do not set HasChanged here; only the
        /// sub-presenter handlers do.
        /// </summary>
        private void View_Config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Settings are saved only when Config.HasChanged is true and the final result is OK;
        /// otherwise the view closes with wasModified false.
        /// </summary>
        private void View_Quit_Clicked(object sender, QuitClickedEventArgs e)
        {
            try
            {
                bool wasModified = false;
                DialogResult dialogResult = e.DialogResult;

                if (_view.Config.HasChanged)
                {
                    // Abort triggers a Yes/No/Cancel prompt: Yes turns the result into OK so it
                    // saves, No keeps Abort so it closes unsaved, and Cancel or any other answer
                    // returns without closing. Example: HasChanged true, Abort, answer No, so the
                    // save is skipped and Closed reports false.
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

                            case DialogResult.Cancel:
                            default:
                                return;
                        }
                    }

                    if (dialogResult == DialogResult.OK)
                    {
                        _view.ShowSavingIcon();

                        // **** Persist chages in appSettings ****
                        Almevan.Shared.ApplicationContext.Instance.AppSettings = _view.Config.GetObjectFromModel();

                        _view.HideSavingIcon();
                        wasModified = true;
                    }
                }

                _view.CloseOption();
                OnClosed(new OptionClosedEventArgs(wasModified));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// The set read from Config is cleared and then assigned back, so the change goes through
        /// the HiddenToolTips setter rather than only mutating the set in place; HasChanged is not
        /// set here.
        /// </summary>
        private void View_ResetHiddenTips_Clicked(object sender, EventArgs e)
        {
            try
            {
                HashSet<ToolTipType> hiddenToolTips = _view.Config.HiddenToolTips;

                hiddenToolTips.Clear();

                _view.Config.HiddenToolTips = hiddenToolTips;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Any property change in this group marks the whole config as changed, whatever the
        /// property name.
        /// </summary>
        private void ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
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
                // Only the property names listed below mark the config as changed; a change to any
                // other name is ignored and will not cause a save prompt on quit.
                switch (e.PropertyName)
                {
                    case "HL7ParserDefaultEncoding":
                    case "MessageBeginningDelimiterRegex":
                    case "UseRegexMessageBeginningDelimiter":
                    case "MessageEndingDelimiterRegex":
                    case "UseRegexMessageEndingDelimiter":
                    case "SegmentEndingDelimiterRegex":
                    case "UseRegexSegmentEndingDelimiter":
                        _view.Config.HasChanged = true;
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        private void DeIdentificationConfigurationPresenter_DeIdentificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                _view.Config.HasChanged = true;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// The null check lets the dialog close without error when nothing has subscribed to
        /// Closed.
        /// </summary>
        protected void OnClosed(OptionClosedEventArgs e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        /// <summary>
        /// Shows the loading icon, builds AppSettings from the application context, sets the view's
        /// Config, then fills each sub-presenter; the reference specification group gets its own
        /// model while the other two take AppSettings directly.
        /// </summary>
        private void LoadConfigFile()
        {
            try
            {
                _view.ShowLoadingIcon();

                AppSettings appSettings = new AppSettings(Almevan.Shared.ApplicationContext.Instance.AppSettings);

                _view.HideLoadingIcon();
                // The quit and change handlers all read _view.Config, so it must be set before any
                // of them can run.
                _view.Config = new ConfigModel(appSettings);

                // Reference Specification Configuration group
                _referenceSpecificationConfigurationPresenter.DisplayData(new ReferenceSpecificationConfigurationModel(appSettings));

                // MLLP Options group
                _messageDelimitersOptionPresenter.DisplayData(appSettings);

                // De-Identification Configuration group
                _deIdentificationConfigurationPresenter.DisplayData(appSettings);
            }
            catch (Exception ex)
            {
                // Hidden here as well because an exception thrown while building AppSettings skips
                // the HideLoadingIcon call above.
                _view.HideLoadingIcon();
                ManageException(ErrorType.Critical, ex);
            }
        }
    }
}
