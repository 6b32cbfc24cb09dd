/*
 * Turns MessageDestinationType values into resource strings, where "nam" plus the enum name gives
 * the value and "lbl" plus the name gives the label. It also builds (label, value) pairs from
 * them.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class MessageDestinationTypeUtil
    {
        #region Public Extension Methods

        public static string GetValue(this MessageDestinationType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namMessageDestinationType_" + type);
        }

        public static string GetDisplayName(this MessageDestinationType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblMessageDestinationType_" + type);
        }

        public static List<KeyValuePair<string, MessageDestinationType>> GetKVPs()
        {
            // Each value from EnumUtil.GetAll becomes one pair in the order given, and matching
            // labels are kept side by side rather than merged.
            return EnumUtil.GetAll<MessageDestinationType>().Select((entry) => new KeyValuePair<string, MessageDestinationType>(entry.GetDisplayName(), entry)).ToList();
        }

        #endregion
    }
}
