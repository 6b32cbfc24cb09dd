/*
 * Resolves ConnectorStatusType members to resource strings and builds label/member pairs for UI
 * lists. The member name completes the key, so member X reads "namConnectorStatusType_X" for its
 * value and "lblConnectorStatusType_X" for its label.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class ConnectorStatusTypeUtil
    {
        public static string GetValue(this ConnectorStatusType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namConnectorStatusType_" + type);
        }

        public static string GetDisplayName(this ConnectorStatusType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorStatusType_" + type);
        }

        public static List<KeyValuePair<string, ConnectorStatusType>> GetKVPs()
        {
            // Builds a new list on each call, with one pair for each member from EnumUtil.GetAll.
            return EnumUtil.GetAll<ConnectorStatusType>().Select(entry => new KeyValuePair<string, ConnectorStatusType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
