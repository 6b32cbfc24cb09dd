/*
 * Looks up resource strings for ActionOnParseErrorType members, where the nam prefix gives a
 * stored value and the lbl prefix gives a shown label, and builds label-member pairs from all
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util; 

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class ActionOnParseErrorTypeUtil
    {
        public static string GetValue(this ActionOnParseErrorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namActionOnParseErrorType_" + type);
        }

        public static string GetDisplayName(this ActionOnParseErrorType type)
        {
            // Each call here does one resource lookup, so GetKVPs performs one lookup per enum
            // member.
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblActionOnParseErrorType_" + type);
        }

        public static List<KeyValuePair<String, ActionOnParseErrorType>> GetKVPs()
        {
            return EnumUtil.GetAll<ActionOnParseErrorType>().Select(entry => new KeyValuePair<String, ActionOnParseErrorType>(GetDisplayName(entry), entry)).ToList();    
        }
    }
}
