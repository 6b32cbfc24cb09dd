/*
 * Looks up FilterLoggingType members in resources, returning a value string, a display label, or a
 * list pairing every member with its label in EnumUtil.GetAll order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class FilterLoggingTypeUtil
    {
        public static string GetValue(this FilterLoggingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFilterLoggingType_" + type);
        }

        public static string GetDisplayName(this FilterLoggingType type)
        {
            // This prefix differs from GetValue's only in lbl versus nam, so both lookups share
            // the same member-name suffix.
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFilterLoggingType_" + type);
        }

        public static List<KeyValuePair<String, FilterLoggingType>> GetKVPs()
        {
            return EnumUtil.GetAll<FilterLoggingType>().Select(entry => new KeyValuePair<String, FilterLoggingType>(GetDisplayName(entry), entry)).ToList();    
        }
    }
}
