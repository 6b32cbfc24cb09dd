using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
	/// Utility methods on <see cref="ConnectorStatusType"/>
	/// </summary>
	public static class ConnectorStatusTypeUtil
    {
        /// <summary>
        /// Value used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetValue(this ConnectorStatusType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namConnectorStatusType_" + type);
        }
        /// <summary>
        /// The displayable name of the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetDisplayName(this ConnectorStatusType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblConnectorStatusType_" + type);
        }
        /// <summary>
		/// Build a list of value mapped to their displayable name of the specific element
		/// </summary>
		public static List<KeyValuePair<string, ConnectorStatusType>> GetKVPs()
        {
            return EnumUtil.GetAll<ConnectorStatusType>()
                           .Select(new Func<ConnectorStatusType, KeyValuePair<string, ConnectorStatusType>>((entry) => new KeyValuePair<string, ConnectorStatusType>(entry.GetDisplayName(), entry)))
                           .ToList();
        }
    }
}
