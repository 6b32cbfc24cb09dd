namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The selected entity (item, element or attribute) of the XML profile editor.
    /// </summary>
    public class SpecificationDefinitionDetailModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificationDefinitionDetailModel"/> class.
        /// </summary>
        public SpecificationDefinitionDetailModel(object entity, object rootEntity, SpecificationSchema specificationSchema)
        {
            Entity = entity;
            RootEntity = rootEntity;
            SpecificationSchema = specificationSchema;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The selected entity.
        /// </summary>
        public object Entity { get; private set; }

        /// <summary>
        /// The top-level entity (item or root element) holding the selected one.
        /// </summary>
        public object RootEntity { get; private set; }

        /// <summary>
        /// The schema of the entity.
        /// </summary>
        public SpecificationSchema SpecificationSchema { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Whether the name of an entity may be edited: items, elements and attributes of a schema, not copies
        /// inherited from a base type, and a root element only when it is one of the schema's root elements.
        /// </summary>
        public static bool EditNameEnabled(object entity, object rootEntity, SpecificationSchema specificationSchema)
        {
            if (specificationSchema == null)
            {
                return false;
            }

            if (entity is Item)
            {
                return specificationSchema.Items.Contains((Item)entity);
            }

            if (entity is Element)
            {
                return !((Element)entity).IsCopy && (entity != rootEntity || specificationSchema.RootElements.Contains((Element)entity));
            }

            if (entity is Attribute)
            {
                return !((Attribute)entity).IsCopy;
            }

            return false;
        }

        #endregion
    }
}
