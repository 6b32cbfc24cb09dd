/*
 * Drives the options dialog. RegisterView subscribes to the view's OK, Cancel and
 * reset-hidden-tips events, then gives the view a ConfigModel built over a new AppSettings made
 * from the application's settings. OK assigns the view's model to Context.Instance.Config and
 * closes the view; Cancel only closes it. Errors from these steps go to ManageException.
 * UnregisterView detaches the three handlers.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Workgroup.Presentation;
using System;
using System.Resources;
using Context = Almevan.Workgroup.Presentation.Context;

namespace Almevan.Workgroup
{
    public class OptionPresenter : PresenterBase
    {
        private IOptionView _view;
        private ResourceManager _resourceManager;

        public void RegisterView(IOptionView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // Fields and handlers are set only when the base registration succeeded. After a
                // failed registration _view stays null and UnregisterView does nothing.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.Ok_Clicked += View_Ok_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.ResetHiddenTips_Clicked += View_ResetHiddenTips_Clicked;

                    // Runs after the handlers are attached, so the view already has its buttons
                    // wired when it receives its Config.
                    LoadConfigFile();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Exceptions while detaching are swallowed, so unregistering never throws to the
                // caller.
                if (_view != null)
                {
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.ResetHiddenTips_Clicked -= View_ResetHiddenTips_Clicked;
                }
            }
            catch
            {
            }
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowSavingIcon();

                // This assignment is what applies the edits. If it throws, the error goes to
                // ManageException and the icon hide and the close are skipped.
                Context.Instance.Config = _view.Config;

                _view.HideSavingIcon();
                _view.CloseOption();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseOption();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_ResetHiddenTips_Clicked(object sender, EventArgs e)
        {
            try
            {
                var hiddenToolTips = _view.Config.HiddenToolTips;
                // The cleared set is assigned back because the HiddenToolTips setter is what
                // writes the entry and raises DataChanged. Clearing the set alone would do
                // neither.
                hiddenToolTips.Clear();

                _view.Config.HiddenToolTips = hiddenToolTips;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }


        private void LoadConfigFile()
        {
            try
            {
                _view.ShowLoadingIcon();

                // The model wraps this new AppSettings, not the application's instance, so edits
                // go to this object until OK hands the model to the context.
                AppSettings appSettings = new AppSettings(ApplicationContext.Instance.AppSettings);

                _view.HideLoadingIcon();

                _view.Config = new ConfigModel(appSettings);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }
    }
}
