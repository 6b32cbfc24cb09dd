using System;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the report field control: the XPaths whose values are reported.
    /// </summary>
    public class ReportFieldControlPresenter : PresenterBase
    {
        #region Members

        private IReportFieldControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IReportFieldControlView view, ResourceManager resourceManager)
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
        /// Shows the report fields of a profile.
        /// </summary>
        public void DisplayData(SpecificationDefinitionXml specificationDefinition, List<ReportField> reportFields)
        {
            _view.SpecificationDefinition = specificationDefinition;
            _view.ReportField = new ReportFieldModel(reportFields);
        }

        /// <summary>
        /// Returns the enabled report fields.
        /// </summary>
        public List<ReportField> GetReportFields()
        {
            return _view.ReportField != null ? _view.ReportField.Entries.Where(entry => entry.Enabled).ToList() : new List<ReportField>();
        }
        #endregion
    }
}
