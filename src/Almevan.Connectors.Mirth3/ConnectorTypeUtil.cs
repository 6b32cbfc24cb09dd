/*
 * Resolves ConnectorType values to "nam" and "lbl" resource strings and builds label-to-value
 * lists from them. Every list is built by the params overload of GetKVPs, which labels whatever
 * connectors it receives. The other list methods only choose that set: all values from
 * EnumUtil.GetAll, a fixed set of source connectors or a fixed set of destination connectors.
 */
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth3
{
    public static class ConnectorTypeUtil
    {
        public static string GetValue(this ConnectorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namConnectorType_" + type.ToString());
        }

        public static string GetDisplayName(this ConnectorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorType_" + type.ToString());
        }

        public static List<KeyValuePair<string, ConnectorType>> GetKVPs()
        {
            // Passing an array selects the params overload; a bare GetKVPs() call binds to this
            // method instead, so there is no self-recursion.
            return GetKVPs(EnumUtil.GetAll<ConnectorType>().ToArray());
        }

        public static List<KeyValuePair<string, ConnectorType>> GetSourceConnectorsKVPs()
        {
            // Ten source-side connectors; the result keeps the order they are listed in.
            return GetKVPs(ConnectorType.ChannelReader, ConnectorType.DICOMListener, ConnectorType.DatabaseReader, ConnectorType.FileReader, ConnectorType.HTTPListener, ConnectorType.JMSReader, ConnectorType.JavaScriptReader, ConnectorType.LLPListener, ConnectorType.TCPListener, ConnectorType.WebServiceListener);
            
        }

        public static List<KeyValuePair<string, ConnectorType>> GetDestinationConnectorsKVPs()
        {
            return GetKVPs(ConnectorType.ChannelWriter, ConnectorType.DICOMSender, ConnectorType.DatabaseWriter, ConnectorType.DocumentWriter, ConnectorType.FileWriter, ConnectorType.HTTPSender, ConnectorType.JMSWriter, ConnectorType.JavaScriptWriter, ConnectorType.LLPSender, ConnectorType.TCPSender, ConnectorType.WebServiceSender);

        }

        public static List<KeyValuePair<string, ConnectorType> > GetKVPs(params ConnectorType[] connectors )
        {
            // A null array, passed explicitly, falls back to all values; an empty array gives an
            // empty list.
            return (connectors ?? EnumUtil.GetAll<ConnectorType>().ToArray()).Select((entry) =>
            {
                return new KeyValuePair<string, ConnectorType>(GetDisplayName(entry), entry);
            }).ToList();
        }
    }
}
