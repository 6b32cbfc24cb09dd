/*
 * Maps MaxReconnectsType members to resource strings under nam and lbl prefixes and builds a list
 * pairing each member with its localized label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class MaxReconnectsTypeUtil
    {
        public static string GetValue(this MaxReconnectsType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namMaxReconnectsType_" + type);
        }

        public static string GetDisplayName(this MaxReconnectsType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblMaxReconnectsType_" + type);
        }

        public static List<KeyValuePair<String, MaxReconnectsType>> GetKVPs()
        {
            // Each list entry costs one resource lookup through GetDisplayName, and the list is
            // built anew on every call.
            return EnumUtil.GetAll<MaxReconnectsType>().Select(entry => new KeyValuePair<String, MaxReconnectsType>(GetDisplayName(entry), entry)).ToList();    
        }
    }
}
