/*
 * Shows a validation detail model in an HTTP request result validation view. RegisterView keeps
 * the view and resource manager only when the base registration succeeds, and DisplayData then
 * assigns the model to that view, reporting any failure as a blocking error.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Test.Shared.Presentation
{
    public class HttpRequestResultValidationControlPresenter : PresenterBase
    {
        private ResourceManager _resourceManager;
        private IHttpRequestResultValidationControlView _view;

        public void RegisterView(IHttpRequestResultValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                _ = this._view;
            }
            catch { }
        }

        public void DisplayData(BaseValidationDetailModel data)
        {
            try
            {
                // If no successful RegisterView came first, _view is null here and the resulting
                // exception goes through ManageException.
                this._view.ValidationDetail = data;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }
    }
}
