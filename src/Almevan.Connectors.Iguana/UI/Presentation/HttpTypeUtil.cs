/*
 * Resolves HttpType members to resource strings, a nam-prefixed value and an lbl-prefixed label,
 * and pairs every member with its label in GetKVPs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class HttpTypeUtil
    {
        public static string GetValue(this HttpType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namHttpType_" + type);
        }

        public static string GetDisplayName(this HttpType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblHttpType_" + type);
        }

        public static List<KeyValuePair<String, HttpType>> GetKVPs()
        {
            // The list keeps EnumUtil.GetAll order and holds one pair per member returned.
            return EnumUtil.GetAll<HttpType>().Select(entry => new KeyValuePair<String, HttpType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
