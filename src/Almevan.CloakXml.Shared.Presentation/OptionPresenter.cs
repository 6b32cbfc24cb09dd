/*
 * Drives an options dialog. RegisterView wires the view's events and the reference-specification
 * sub-presenter, then loads the current application settings into the view's ConfigModel and into
 * the sub-presenter. Edits in the sub-presenter mark that model dirty. When the user quits, a
 * dirty model is saved back to ApplicationContext.Instance.AppSettings on OK, or after
 * confirmation on Abort, and the Closed event reports whether a save happened. RegisterView must
 * run before any handler fires, since each handler reads _view.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Resources;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System.Windows.Forms;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Shared;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.CloakXml.Shared.Presentation
{
    public class OptionPresenter : PresenterBase
    {
        #region Fields

        /// <summary>
        /// The view given to RegisterView; it stays null until then, and each handler works through
        /// its Config model.
        /// </summary>
        private IOptionView _view;
        /// <summary>
        /// Source of the localized titles, messages and file-dialog filters looked up through
        /// ResourceUtil.
        /// </summary>
        private ResourceManager _resourceManager;

        /// <summary>
        /// Sub-presenter returned by the view for the reference-specification panel; its property
        /// changes set Config.IsDirty.
        /// </summary>
        private ReferenceSpecificationConfigurationControlPresenter _referenceSpecificationConfigurationPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Raised after the dialog closes; the args carry true only when the settings were saved.
        /// </summary>
        public event EventHandler<OptionClosedEventArgs> Closed;

        #endregion

        #region Constructor

        public OptionPresenter()
            :base()
        {
            
        }
        #endregion

        #region Public methods

        public void RegisterView(IOptionView view, ResourceManager resourceManager)
        {
            try
            {
                // Base registration runs first, and the view's events are wired only if the base
                // then reports the view as registered; otherwise this presenter stays detached.
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _view.Config_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_Config_PropertyChanged);
                    _view.Quit_Clicked += new EventHandler<QuitClickedEventArgs>(View_Quit_Clicked);
                    _view.BrowsePersistDeIdentificationContextPath_Clicked += new EventHandler<EventArgs>(View_BrowsePersistDeIdentificationContextPath_Clicked);

                    _resourceManager = resourceManager;

                    //reference spec
                    _referenceSpecificationConfigurationPresenter = _view.ShowReferenceSpecificationConfiguration();
                    _referenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged);

                    LoadConfigFile();
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through the base class as notifications instead of
                // reaching the caller.
                base.ManageException(ErrorType.Notify, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Each part is null-checked so this can run even when RegisterView never
                // completed; removing a newly created delegate works because delegates for the
                // same method and target compare equal.
                if (_view != null)
                {
                    _view.Config_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_Config_PropertyChanged);
                    _view.Quit_Clicked -= new EventHandler<QuitClickedEventArgs>(View_Quit_Clicked);
                    _view.BrowsePersistDeIdentificationContextPath_Clicked -= new EventHandler<EventArgs>(View_BrowsePersistDeIdentificationContextPath_Clicked);
                }

                if (_referenceSpecificationConfigurationPresenter != null)
                {
                    _referenceSpecificationConfigurationPresenter.ReferenceSpecificationConfiguration_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged);
                }
            }
            catch { }
        }

        #endregion

        #region Methods

        private void View_Config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void View_Quit_Clicked(object sender, QuitClickedEventArgs e)
        {
            try
            {
                // Stays false unless the settings are actually written, and is passed on through
                // Closed.
                bool resultWasOK = false;

                DialogResult dialogResult = e.DialogResult;

                // A clean model skips both the prompt and the save, so the dialog closes with
                // false even when OK was pressed.
                if (_view.Config.IsDirty)
                {

                    // On Abort the user is asked whether to save first. Yes is turned into OK so
                    // the save below runs, No closes without saving, and Cancel or any other
                    // answer returns early, leaving the dialog open and raising no Closed event.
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

                    if (dialogResult == DialogResult.OK)
                    {
                        _view.ShowSavingIcon();

                        // Replaces the application-wide settings with the object built from the
                        // edited model.
                        ApplicationContext.Instance.AppSettings = _view.Config.GetObjectFromModel();

                        _view.HideSavingIcon();

                        resultWasOK = true;
                    }
                }

                // The view closes before Closed is raised, so subscribers see the dialog already
                // gone.
                _view.CloseOption();
                OnClosed(new OptionClosedEventArgs(resultWasOK));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Notify, ex);
            }
        }

        private void View_BrowsePersistDeIdentificationContextPath_Clicked(object sender, EventArgs e)
        {
            try
            {
                string filter = ResourceUtil.GetResource(_resourceManager, "fltPersistDeIdentificationContextDialog");
                string title = ResourceUtil.GetResource(_resourceManager, "ttlPersistDeIdentificationContextDialog");
                string filterFormatResource = ResourceUtil.GetResource(_resourceManager, "ffrPersistDeIdentificationContextDialog");

                OpenDialogResult result = _view.ShowLocalOpenDialog(title, filter, filterFormatResource, OpenDialogType.Simple);

                // The path is taken only for a non-empty name of an existing file; a cancelled
                // dialog or a missing file leaves the current path unchanged.
                if (result != null && !string.IsNullOrEmpty(result.LocalFullName)
                    && File.Exists(result.LocalFullName))
                {
                   _view.Config.PersistDeIdentificationContextPath = result.LocalFullName;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Notify, ex);
            }
        }
        private void ReferenceSpecificationConfigurationPresenter_ReferenceSpecificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Any change in the reference-specification panel marks the whole configuration
                // dirty, so quitting with Abort then asks about saving.
                _view.Config.IsDirty = true;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Notify, ex);
            }
        }

        protected void OnClosed(OptionClosedEventArgs e)
        {
            if (Closed != null) Closed(this, e);
        }

        private void LoadConfigFile()
        {
            try
            {
                _view.ShowLoadingIcon();

                // Built from the current application settings; this one instance feeds both the
                // ConfigModel and the reference-specification model below.
                AppSettings appSettings = new AppSettings(ApplicationContext.Instance.AppSettings);

                _view.HideLoadingIcon();

                _view.Config = new ConfigModel(appSettings);

                //Load Reference Specification data
                _referenceSpecificationConfigurationPresenter.DisplayData(new ReferenceSpecificationConfigurationModel(appSettings));
            }
            catch (Exception ex)
            {
                // The icon is hidden here too, so a failure while building the models does not
                // leave it showing.
                _view.HideLoadingIcon();
                base.ManageException(ErrorType.Notify, ex);
            }

        }

        #endregion
    }
}
