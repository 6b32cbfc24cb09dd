/*
 * Resolves ConnectorType members to resource strings and builds label/member pair lists, either
 * for every member or for fixed source or destination subsets. Every list builder goes through the
 * params overload, which filters the full member set instead of walking its own arguments.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class ConnectorTypeUtil
    {
        public static string GetValue(this ConnectorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namConnectorType_" + type);
        }

        public static string GetDisplayName(this ConnectorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorType_" + type);
        }

        public static List<KeyValuePair<string, ConnectorType>> GetKVPs()
        {
            // Passing every member makes the filter keep all of them.
            return GetKVPs(EnumUtil.GetAll<ConnectorType>().ToArray());
        }

        public static List<KeyValuePair<string, ConnectorType>> GetSourceConnectorsKVPs()
        {
            // Lists ten source connector members. The pairs come out in EnumUtil.GetAll order, not
            // in the order they are written here.
            return GetKVPs(ConnectorType.ChannelReader, ConnectorType.DICOMListener, ConnectorType.DatabaseReader, ConnectorType.FileReader, ConnectorType.HTTPListener, ConnectorType.JMSReader, ConnectorType.JavaScriptReader, ConnectorType.LLPListener, ConnectorType.TCPListener, ConnectorType.WebServiceListener);
        }

        public static List<KeyValuePair<string, ConnectorType>> GetDestinationConnectorsKVPs()
        {
            return GetKVPs(ConnectorType.ChannelWriter, ConnectorType.DICOMSender, ConnectorType.DatabaseWriter, ConnectorType.DocumentWriter, ConnectorType.FileWriter, ConnectorType.HTTPSender, ConnectorType.JMSWriter, ConnectorType.JavaScriptWriter, ConnectorType.LLPSender, ConnectorType.TCPSender, ConnectorType.WebServiceSender);
        }

        /// <summary>
        /// A null array keeps every member, and an empty array yields an empty list. A member
        /// listed twice still appears only once, because the result is filtered from GetAll and not
        /// built from the arguments.
        /// </summary>
        public static List<KeyValuePair<string, ConnectorType>> GetKVPs(params ConnectorType[] connectors)
        {
            return EnumUtil.GetAll<ConnectorType>().Where(entry => connectors == null || connectors.Contains(entry)).Select(entry => new KeyValuePair<string, ConnectorType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
