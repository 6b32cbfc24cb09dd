using System;
using Almevan.Shared.UI.Presentation;
using Almevan.ServerAdapter.HL7;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Options of an HL7 tool that reads messages with a reference specification, kept in the application settings.
    /// </summary>
    public class ReferenceSpecificationConfigurationModel : BaseReferenceSpecificationConfigurationModel
    {
        #region Constructors

        public ReferenceSpecificationConfigurationModel(AppSettings appSettings)
            : base(appSettings)
        {
            _referenceSpecificationIdDefault = Adapter.DefaultSpecificationId;
        }

        #endregion
    }
}
