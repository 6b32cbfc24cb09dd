
namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The selected part of the Schematron editor: a Schematron, phase, pattern, rule or rule entry.
    /// </summary>
    public class SchematronDetailModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SchematronDetailModel"/> class.
        /// </summary>
        public SchematronDetailModel(object entity)
        {
            Entity = entity;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited part.
        /// </summary>
        public object Entity { get; private set; }

        #endregion
    }
}
