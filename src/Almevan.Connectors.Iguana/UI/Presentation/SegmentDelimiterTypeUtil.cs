/*
 * Turns SegmentDelimiterType values into resource strings, a value under nam and a label under
 * lbl, both keyed by the enum name, and builds (label, value) pairs.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class SegmentDelimiterTypeUtil
    {
        #region Public Extension Methods

        public static string GetValue(this SegmentDelimiterType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namSegmentDelimiterType_" + type);
        }

        public static string GetDisplayName(this SegmentDelimiterType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblSegmentDelimiterType_" + type);
        }

        public static List<KeyValuePair<string, SegmentDelimiterType>> GetKVPs()
        {
            // Produces one pair for each value EnumUtil.GetAll yields, in its order. Two values
            // sharing a label both appear.
            return EnumUtil.GetAll<SegmentDelimiterType>().Select((entry) => new KeyValuePair<string, SegmentDelimiterType>(entry.GetDisplayName(), entry)).ToList();
        }

        #endregion
    }
}
