using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Settings model of an XML field variable.
    /// </summary>
    public class GeneratorSettingsXmlFieldModel : GeneratorSettingsModel<XmlFieldVariable>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsXmlFieldModel"/> class.
        /// </summary>
        public GeneratorSettingsXmlFieldModel(XmlFieldVariable variable)
            : base(variable, false)
        {
        }

        #endregion
    }
}
