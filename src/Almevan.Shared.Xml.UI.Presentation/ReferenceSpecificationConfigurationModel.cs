using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Options of an XML tool that reads messages with a reference specification, kept in the application settings.
    /// </summary>
    public class ReferenceSpecificationConfigurationModel : BaseReferenceSpecificationConfigurationModel
    {
        #region Constructors

        public ReferenceSpecificationConfigurationModel(AppSettings appSettings)
            : base(appSettings)
        {
            _referenceSpecificationIdSetting = AppSettingType.ReferenceSpecificationXmlId;
            SpecificationType = DocumentPackageType.ConformanceProfileXml;
        }

        #endregion
    }
}
