/*
 * Maps LLPDelimiterType members to a resource value and a localized label using keys made of a
 * fixed prefix and the member name, and builds label-member pairs for all members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class LLPDelimiterTypeUtil
    {
        public static string GetValue(this LLPDelimiterType type)
        {
            // GetValue reads a separate resource entry from GetDisplayName, so the stored value
            // and the shown label can differ.
            return ResourceUtil.GetResource(Resource.ResourceManager, "namLLPDelimiterType_" + type);
        }

        public static string GetDisplayName(this LLPDelimiterType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblLLPDelimiterType_" + type);
        }

        public static List<KeyValuePair<String, LLPDelimiterType>> GetKVPs()
        {
            return EnumUtil.GetAll<LLPDelimiterType>().Select(entry => new KeyValuePair<String, LLPDelimiterType>(GetDisplayName(entry), entry)).ToList();    
        }
    }
}
