/*
 * Exposes a specification definition to Jurassic scripts: a script calls getTable with a table id,
 * and the matching table metadata is looked up and wrapped in a TableObjectInstance bound to the
 * same engine.
 */
using Jurassic;
using Jurassic.Library;
using Almevan.Shared.HL7.Specification;
namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class SpecificationDefinitionObjectInstance : ObjectInstance
    {
        #region Properties
        public SpecificationDefinition SpecificationDefinition { get; set; }

        #endregion

        #region Constructors

        public SpecificationDefinitionObjectInstance(ScriptEngine engine) : base(engine)
        {
            // PopulateFunctions turns the JSFunction-marked methods, here getTable, into callable
            // members of this script object.
            PopulateFunctions();
        }

        public SpecificationDefinitionObjectInstance(ScriptEngine engine, SpecificationDefinition specificationDefinition) : this(engine)
        {
            WithSpecificationDefinition(specificationDefinition);
        }

        #endregion

        #region Methods

        public void WithSpecificationDefinition(SpecificationDefinition specificationDefinition)
        {
            SpecificationDefinition = specificationDefinition;
        }

        [JSFunctionAttribute( Name = "getTable")]
        public TableObjectInstance GetTable(string tableId)
        {
            // SpecificationDefinition must be set first, through WithSpecificationDefinition or
            // the two-argument constructor.
            var tableMetadata = SpecificationDefinition.GetTableMetadataById(tableId);
            if (tableMetadata == null)
            {
                // An unknown table id gives the script null rather than an error.
                return null;
            }
            return new TableObjectInstance(Engine, tableMetadata.Table);
        }

        #endregion
    }
}
