
namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The items (types) of a schema, edited in the item editor.
    /// </summary>
    public class ItemsModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemsModel"/> class.
        /// </summary>
        public ItemsModel(SpecificationSchema specificationSchema)
        {
            SpecificationSchema = specificationSchema;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The schema whose items are edited.
        /// </summary>
        public SpecificationSchema SpecificationSchema { get; private set; }

        #endregion
    }
}
