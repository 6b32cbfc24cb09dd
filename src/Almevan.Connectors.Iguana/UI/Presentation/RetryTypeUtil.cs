/*
 * Reads RetryType value and label strings from the resources under keys made of a prefix and the
 * enum name, and pairs labels with values.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class RetryTypeUtil
    {
        #region Public Extension Methods

        public static string GetValue(this RetryType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namRetryType_" + type);
        }

        public static string GetDisplayName(this RetryType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblRetryType_" + type);
        }

        public static List<KeyValuePair<string, RetryType>> GetKVPs()
        {
            // One (label, value) pair per value EnumUtil.GetAll yields, in that order, with
            // duplicate labels kept.
            return EnumUtil.GetAll<RetryType>().Select((entry) => new KeyValuePair<string, RetryType>(entry.GetDisplayName(), entry)).ToList();
        }

        #endregion
    }
}
