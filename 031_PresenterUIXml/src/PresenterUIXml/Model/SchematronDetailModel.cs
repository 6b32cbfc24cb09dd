
namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The selected Schematron of the Schematron editor.
    /// </summary>
    public class SchematronDetailModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SchematronDetailModel"/> class.
        /// </summary>
        public SchematronDetailModel(Schematron schematron)
        {
            Schematron = schematron;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited Schematron.
        /// </summary>
        public Schematron Schematron { get; private set; }

        #endregion
    }
}
