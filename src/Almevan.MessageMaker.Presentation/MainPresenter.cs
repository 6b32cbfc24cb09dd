/*
 * Sets up the application's main screen around the message generator. Once the base registration
 * accepts a view, the presenter asks the view to show the message generator and keeps the
 * presenter it returns. It then hands the first command-line argument, turned into an open/save
 * entry, to that presenter for display, and finally shows the did-you-know content. Any exception
 * raised during this setup goes to ManageException.
 */
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.ServerAdapter;
using Almevan.Shared.UI.Presentation;
using System;
using System.Linq;
using System.Resources;

namespace Almevan.MessageMaker.Presentation
{
    public class MainPresenter : PresenterBase
    {
        public void RegisterView(IMainView view, ResourceManager resourceManager)
        {
            try
            {
                // Setup runs only when base registration succeeds and the view is non-null;
                // otherwise no fields are set.
                if (base.RegisterView(view, resourceManager, true) && view != null)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    #region Called To Show The Tabs Shown In the Message Generator Content Area
                    // This must come before ParseArguments, which calls DisplayData on this
                    // presenter.
                    _messageGeneratorPresenter = _view.ShowMessageGenerator();
                    #endregion Called To Show The Tabs Shown In the Message Generator Content Area

                    ParseArguments(ApplicationContext.Instance.StartApplicationArgs);

                    ShowDidYouKnow();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknown, ex);
            }
        }

        public void UnregisterView()
        {
        }

        /// <summary>
        /// Parsa parammeters read from the command line. 
        /// Only document file name is supported at this time.
        /// </summary>
        void ParseArguments(string[] args)
        {
            // If args is null, entry stays null and DisplayData receives null.
            OpenSaveEntry entry = null;

            if (args != null)
            {
                // ElementAtOrDefault(0) gives null for an empty array, and any arguments after the
                // first are ignored.
                entry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(args.ElementAtOrDefault(0));
            }

            this._messageGeneratorPresenter.DisplayData(entry);
        }

        private IMainView _view;
        private ResourceManager _resourceManager;
        private MessageGeneratorControlPresenter _messageGeneratorPresenter;
    }


    public interface IMainView : IBaseView
    {
        /// <summary>
        /// Displays the tabs that should be shown in the Message Generator content area.
        /// </summary>
        /// <returns>Returns the MessageGeneratorControlPresenter for this View.</returns>
        MessageGeneratorControlPresenter ShowMessageGenerator();
    }
}
