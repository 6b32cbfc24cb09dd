/*
 * Gives each PersistentConnectionType a value and a label from the resources. The key is "nam" or
 * "lbl", then the type name, then an underscore and the enum name. GetKVPs pairs every label with
 * its value.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class PersistentConnectionTypeUtil
    {
        #region Public Extension Methods

        public static string GetValue(this PersistentConnectionType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namPersistentConnectionType_" + type);
        }

        public static string GetDisplayName(this PersistentConnectionType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblPersistentConnectionType_" + type);
        }

        public static List<KeyValuePair<string, PersistentConnectionType>> GetKVPs()
        {
            // The pairs follow EnumUtil.GetAll's order, one per value. An enum value renamed
            // without a matching resource key changes what GetDisplayName returns here.
            return EnumUtil.GetAll<PersistentConnectionType>().Select((entry) => new KeyValuePair<string, PersistentConnectionType>(entry.GetDisplayName(), entry)).ToList();
        }

        #endregion
    }
}
