/*
 * Maps ConnectorPropertyType members to resource strings, reading "namConnectorPropertyType_" plus
 * the member name for the value and "lblConnectorPropertyType_" for the label; unlike the other
 * type helpers here, it builds no pair list.
 */
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class ConnectorPropertyTypeUtil
    {
        public static string GetValue(this ConnectorPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namConnectorPropertyType_" + type);
        }

        public static string GetDisplayName(this ConnectorPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorPropertyType_" + type);
        }
    }
}
