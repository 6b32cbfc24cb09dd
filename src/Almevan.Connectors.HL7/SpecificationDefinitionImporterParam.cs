/*
 * Import parameters that carry only the calling form, which is passed to the base parameter type.
 */
using System.Windows.Forms;

namespace Almevan.Connectors.HL7 
{
    public class SpecificationDefinitionImporterParam : BaseParam
    {

        public SpecificationDefinitionImporterParam()
            : base()
        {
        }

        public SpecificationDefinitionImporterParam(Form callerForm)
            : base(callerForm)
        {
        }
    }
}
