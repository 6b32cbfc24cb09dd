using System;
using System.Resources;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the report control: the values of the report fields in the filtered messages.
    /// </summary>
    public class ReportControlPresenter : PresenterBase
    {
        #region Members

        private IReportControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IReportControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            _view = null;
        }

        /// <summary>
        /// Shows the report of the messages.
        /// </summary>
        public void DisplayData(List<ReportField> reportFields, List<ReportValue> reportValues)
        {
            _view.ReportFields = reportFields;
            _view.ReportValues = reportValues;
        }
        #endregion
    }
}
