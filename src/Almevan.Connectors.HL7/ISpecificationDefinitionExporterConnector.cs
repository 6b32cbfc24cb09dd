/*
 * Export contract: list the supported filter kinds, then export a specification described by a
 * parameter object.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.HL7 
{
    public interface ISpecificationDefinitionExporterConnector : IConnector
    {
        List<BaseSpecificationFilterType> GetExportFilterTypes();

        SpecificationDefinitionExporterResult ExportSpecificationDefinition(SpecificationDefinitionExporterParam param);
    }
}
