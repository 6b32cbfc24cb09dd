/*
 * Runs a small dialog where the user enters a name for a custom template. The caller registers the
 * view, then calls DisplayData to fill in the title and the initial name. OK raises
 * NameCustomTemplate_Selected with whatever name the view holds at that moment and closes the
 * dialog. Cancel closes it without raising anything.
 */
using System;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
    public class NameCustomTemplatePresenter : PresenterBase
    {
        #region Fields

        private INameCustomTemplateView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        public event EventHandler<NameCustomTemplateEventArgs> NameCustomTemplate_Selected;

        #endregion

        #region Methods

        public void RegisterView(INameCustomTemplateView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.Ok_Clicked += View_Ok_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch
            {
            }
        }

        #region Controls events

        /// <summary>
        /// Must follow RegisterView, because it writes to the stored view. Before registration the
        /// failure on the null view goes to ManageException.
        /// </summary>
        public void DisplayData(string title, string customTemplateName)
        {
            try
            {
                _view.Title = title;
                _view.CustomTemplateName = customTemplateName;
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The name is passed on exactly as the view holds it, with no check for empty or
                // null. The event is raised before the dialog closes.
                OnNameCustomTemplate_Selected(this, new NameCustomTemplateEventArgs(_view.CustomTemplateName));

                _view.CloseNameCustomTemplate();
            }
            catch (Exception error)
            {
                ManageException(ErrorType.UnsafeAccess, error);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseNameCustomTemplate();
            }
            catch (Exception error)
            {
                ManageException(ErrorType.UnsafeAccess, error);
            }
        }

        #endregion

        #region Events handling

        /// <summary>
        /// Raises the event only when it has at least one subscriber.
        /// </summary>
        protected void OnNameCustomTemplate_Selected(object sender, NameCustomTemplateEventArgs e)
        {
            if (NameCustomTemplate_Selected != null)
            {
                NameCustomTemplate_Selected(sender, e);
            }
        }

        #endregion

        #endregion
    }
}
