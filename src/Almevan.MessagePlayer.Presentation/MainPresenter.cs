/*
 * Sets up the main view when it registers. It asks the view to show the HL7 player control and
 * keeps the returned presenter. It passes the first startup argument to that presenter when the
 * argument names a player document, then calls ShowDidYouKnow.
 */
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;
using System.Resources;

namespace Almevan.MessagePlayer.Presentation
{
    public class MainPresenter : PresenterBase
    {
        private IMainView _view;
        private ResourceManager _resourceManager;
        private HL7MessagePlayerControlPresenter _hl7MessagePlayerPresenter;

        public void RegisterView(IMainView view, ResourceManager resourceManager)
        {
            try
            {
                if (base.RegisterView(view, resourceManager, true) && view != null)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    // This must run before ParseArguments, which does nothing while this presenter
                    // is null.
                    _hl7MessagePlayerPresenter = _view.ShowHL7MessagePlayerControl();

                    ParseArguments(ApplicationContext.Instance.StartApplicationArgs);

                    ShowDidYouKnow();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from setup, argument handling or ShowDidYouKnow are reported here
                // instead of propagating.
                ManageException(ErrorType.Error, ex);
            }
        }

        public void UnregisterView()
        {
        }

        private void ParseArguments(string[] args)
        {
            if (_hl7MessagePlayerPresenter != null && args != null && args.Length > 0)
            {
                var arg = args[0];
                // Only the first argument is checked: a path classified as MessagePlayer is added
                // as a one-entry list, and any other argument is ignored.
                if (DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(arg) == DocumentPackageType.MessagePlayer)
                {
                    _hl7MessagePlayerPresenter.AddFilesToList(new List<OpenSaveEntry> { new OpenSaveEntry(arg) });
                }
            }
        }
    }
}
