/*
 * Marks a variable that carries no settings beyond the base ones and produces no value:
 * instantiating it clears its value and registers it with the variable context.
 */
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{

    public class KeepOriginalVariable : Variable
    {

        #region PROPERTIES

        public override VariableType Type { get { return VariableType.KeepOriginal; } }

        #endregion


        #region CONSTRUCTORS

        public KeepOriginalVariable() { }
        public KeepOriginalVariable(KeepOriginalVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        #endregion


        #region METHODS

        public override List<string> GetReferencedGeneratorNames()
        {
            return base.GetReferencedGeneratorNames();
        }

        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            // Cleared before registering, so the context sees null rather than a leftover value.
            InstantiatedObject = null;
            variableContext.AddVariable(this);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
        }
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            // Only a KeepOriginalVariable source supplies the instantiated value; other types copy
            // the base properties alone.
            var copyVariable = variable as KeepOriginalVariable;
            if (copyVariable != null)
            {
                InstantiatedObject = copyVariable.InstantiatedObject;
            }
        }

        #endregion
    }

}
