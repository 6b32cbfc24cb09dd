/*
 * Looks up OrderDirectionType resource strings by joining a prefix to the enum name, nam for the
 * value and lbl for the label, and lists (label, value) pairs.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class OrderDirectionTypeUtil
    {
        #region Public Extension Methods

        public static string GetValue(this OrderDirectionType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namOrderDirectionType_" + type);
        }

        public static string GetDisplayName(this OrderDirectionType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblOrderDirectionType_" + type);
        }

        public static List<KeyValuePair<string, OrderDirectionType>> GetKVPs()
        {
            // Yields one pair for each value EnumUtil.GetAll returns, keeping its order. Since
            // this is a list, not a dictionary, a repeated label is not an error.
            return EnumUtil.GetAll<OrderDirectionType>().Select((entry) => new KeyValuePair<string, OrderDirectionType>(entry.GetDisplayName(), entry)).ToList();
        }

        #endregion
    }
}
