/*
 * Shows a web service statistics model in a view and closes the view when its close button is
 * clicked. The model is supplied at construction and handed to the view during RegisterView.
 * RegisterView also subscribes the close handler, and both steps happen only after the base
 * registration reports success. UnregisterView detaches the close handler.
 */
using System;
using System.Resources;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class WebServiceStatisticsPresenter : PresenterBase
    {
        #region Members

        private IWebServiceStatisticsView _view = null;
        private ResourceManager _resourceManager = null;

        private WebServiceStatisticsModel _data;
        #endregion

        #region Constructors

        public WebServiceStatisticsPresenter(WebServiceStatisticsModel data)
        {
            _data = data;
        }

        #endregion
        #region Public functions

        public void RegisterView(IWebServiceStatisticsView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.Close_Clicked += new EventHandler<EventArgs>(View_Close_Clicked);
           
                    // Assigned after the close handler is attached, and passes the same model
                    // instance given to the constructor.
                    _view.WebServiceStatisticsData = _data;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }


        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Any error while detaching is ignored so teardown continues.
                    _view.Close_Clicked -= new EventHandler<EventArgs>(View_Close_Clicked);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Events handlers
        /// <summary>
        /// Asks the view to close itself, and reports exceptions as technical errors instead of
        /// letting them propagate back to the event source.
        /// </summary>
        private void View_Close_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseWebServiceStatistics();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }
        #endregion
    }
}
