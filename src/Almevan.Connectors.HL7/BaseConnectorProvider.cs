/*
 * Gives HL7 connectors a base that declares both the specification export contract and the import
 * contract, but implements no operation. Each of the three methods throws a ConnectorException
 * whose message is the localized not-implemented text formatted with an operation name. Derived
 * connectors override the members they support.
 */
using Almevan.Connectors.Resources;
using Almevan.Connectors.Util;
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.HL7
{
    public abstract class BaseConnectorProvider : global::Almevan.Connectors.BaseConnectorProvider,
        ISpecificationDefinitionExporterConnector, ISpecificationDefinitionImporterConnector
    {
        #region Import/Export

        public virtual event EventHandler<SpecificationDefinitionImporterEventArgs> Import_Finished;

        /// <summary>
        /// Callers may ask for the filter kinds before exporting, but on this base even that query
        /// throws.
        /// </summary>
        public virtual List<BaseSpecificationFilterType> GetExportFilterTypes()
        {
            throw new ConnectorException(string.Format(NotImplementedError, "GetExportFilterTypes"));
        }

        public virtual SpecificationDefinitionExporterResult ExportSpecificationDefinition(
            SpecificationDefinitionExporterParam param)
        {
            throw new ConnectorException(string.Format(NotImplementedError, "ExportSpecificationDefinition"));
        }

        public virtual void ImportSpecificationDefinitionAsync(SpecificationDefinitionImporterParam param)
        {
            throw new ConnectorException(string.Format(this.NotImplementedError, "ImportSpecificationDefinition"));
        }

        /// <summary>
        /// The text is fetched from the resource manager again on every access and is not cached.
        /// </summary>
        private string NotImplementedError
        {
            get { return ResourceUtil.GetResource(Resource.ResourceManager, "lblNotImplementedError"); }
        }

        #endregion
    }
}
