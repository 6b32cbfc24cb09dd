/*
 * Resolves ActionOnDbErrorType members to localized strings by building a resource key from a
 * fixed prefix and the member name, and lists all members with their labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class ActionOnDbErrorTypeUtil
    {
        public static string GetValue(this ActionOnDbErrorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namActionOnDbErrorType_" + type);
        }

        public static string GetDisplayName(this ActionOnDbErrorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblActionOnDbErrorType_" + type);
        }

        public static List<KeyValuePair<String, ActionOnDbErrorType>> GetKVPs()
        {
            // Keys are display labels and values are the members, in the order EnumUtil.GetAll
            // yields them; no sorting is applied.
            return EnumUtil.GetAll<ActionOnDbErrorType>().Select(entry => new KeyValuePair<String, ActionOnDbErrorType>(GetDisplayName(entry), entry)).ToList();    
        }
    }
}
