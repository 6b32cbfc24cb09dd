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

        #region Properties

        /// <summary>
        /// The XPath of the message field whose value the variable takes.
        /// </summary>
        public string XPath
        {
            get { return _variable.XPath; }
            set
            {
                _variable.XPath = value;
                OnPropertyChanged(nameof(XPath));
            }
        }

        #endregion
    }
}
