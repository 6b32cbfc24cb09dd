/*
 * Import contract: the start method returns nothing, so results arrive through Import_Finished.
 */
using System;

namespace Almevan.Connectors.HL7
{
    public interface ISpecificationDefinitionImporterConnector : IConnector
    {
        event EventHandler<SpecificationDefinitionImporterEventArgs> Import_Finished;

        void ImportSpecificationDefinitionAsync(SpecificationDefinitionImporterParam param);
    }
}
