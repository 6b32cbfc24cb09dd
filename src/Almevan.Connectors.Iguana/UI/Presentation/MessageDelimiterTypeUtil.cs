/*
 * Turns MessageDelimiterType values into resource strings keyed by the enum name: a value under
 * the nam prefix and a label under the lbl prefix. It also builds (label, value) pairs.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class MessageDelimiterTypeUtil
    {
        #region Public Extension Methods

        public static string GetValue(this MessageDelimiterType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namMessageDelimiterType_" + type);
        }

        public static string GetDisplayName(this MessageDelimiterType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblMessageDelimiterType_" + type);
        }

        public static List<KeyValuePair<string, MessageDelimiterType>> GetKVPs()
        {
            // One pair per value EnumUtil.GetAll yields, in that order. Because the result is a
            // list, two values with the same label both stay.
            return EnumUtil.GetAll<MessageDelimiterType>().Select((entry) => new KeyValuePair<string, MessageDelimiterType>(entry.GetDisplayName(), entry)).ToList();
        }

        #endregion
    }
}
