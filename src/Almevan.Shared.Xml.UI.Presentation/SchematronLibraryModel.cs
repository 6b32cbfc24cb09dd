
namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The Schematron library of a profile, edited in the Schematron editor.
    /// </summary>
    public class SchematronLibraryModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SchematronLibraryModel"/> class.
        /// </summary>
        public SchematronLibraryModel(SchematronLibrary schematronLibrary)
        {
            SchematronLibrary = schematronLibrary;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited library.
        /// </summary>
        public SchematronLibrary SchematronLibrary { get; private set; }

        #endregion
    }
}
