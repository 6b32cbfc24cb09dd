/*
 * Presents the options dialog. On registration it subscribes to the view's OK, Cancel and
 * reset-tips events, then loads into the view a ConfigModel built from the application settings.
 * OK stores the view's Config on Context.Instance, raises Option_Changed with it and closes the
 * dialog, while Cancel only closes it. UnregisterView detaches the same three handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Conformance.Presentation
{
    public class OptionPresenter : PresenterBase
    {
        public event EventHandler<OptionEventArgs> Option_Changed;

        private IOptionView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// Registers with the base first, then keeps the view and resource manager in fields,
        /// because every handler below and LoadConfigFile read _view; any exception during setup
        /// goes to ManageException instead of reaching the caller.
        /// </summary>
        public void RegisterView(IOptionView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.Ok_Clicked += new EventHandler<EventArgs>(view_Ok_Clicked);
                _view.Cancel_Clicked += new EventHandler<EventArgs>(view_Cancel_Clicked);
                _view.ResetHiddenTips_Clicked += new EventHandler<EventArgs>(View_ResetHiddenTips_Clicked);

                LoadConfigFile();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Guards against a call made before RegisterView. Removing freshly created
                // delegates works because delegates compare equal when they wrap the same method
                // on the same target; any exception here is swallowed.
                if (_view != null)
                {
                    _view.Ok_Clicked -= new EventHandler<EventArgs>(view_Ok_Clicked);
                    _view.Cancel_Clicked -= new EventHandler<EventArgs>(view_Cancel_Clicked);
                    _view.ResetHiddenTips_Clicked -= new EventHandler<EventArgs>(View_ResetHiddenTips_Clicked);
                }
            }
            catch
            {
            }
        }

        private void view_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowSavingIcon();
                // Saves by assigning the edited model to Context.Instance.Config, then raises
                // Option_Changed before closing, so subscribers run while the dialog is still
                // open.
                Context.Instance.Config = _view.Config;
                _view.HideSavingIcon();

                // Raise option changed event
                OnOption_Changed(this, new OptionEventArgs(_view.Config));
                // close form
                _view.CloseOption();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void view_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseOption();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_ResetHiddenTips_Clicked(object sender, EventArgs e)
        {
            try
            {
                //Clear the set so that all the tips are displayed
                HashSet<ToolTipType> hiddenTips = _view.Config.HiddenToolTips;
                hiddenTips.Clear();
                // Assign set to ensure changes are performed
                _view.Config.HiddenToolTips = hiddenTips;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        /// <summary>
        /// With no subscribers the event field is null, hence the check before invoking.
        /// </summary>
        protected void OnOption_Changed(object sender, OptionEventArgs e)
        {
            if (Option_Changed != null)
                Option_Changed(sender, e);
        }

        private void LoadConfigFile()
        {
            try
            {
                _view.ShowLoadingIcon();
                // The loading icon covers only the construction of AppSettings from
                // ApplicationContext.Instance.AppSettings; the model handed to the view then wraps
                // those settings.
                AppSettings settings = new AppSettings(ApplicationContext.Instance.AppSettings);
                _view.HideLoadingIcon();
                _view.Config = new ConfigModel(settings);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }
    }
}
