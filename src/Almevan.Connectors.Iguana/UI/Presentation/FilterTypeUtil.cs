/*
 * Maps FilterType members to a resource value and a display label, and lists all members paired
 * with their labels for selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class FilterTypeUtil
    {
        public static string GetValue(this FilterType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFilterType_" + type);
        }

        public static string GetDisplayName(this FilterType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFilterType_" + type);
        }

        public static List<KeyValuePair<String, FilterType>> GetKVPs()
        {
            // Pair keys are labels, not member names, so callers read the chosen member from each
            // pair's Value.
            return EnumUtil.GetAll<FilterType>().Select(entry => new KeyValuePair<String, FilterType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
