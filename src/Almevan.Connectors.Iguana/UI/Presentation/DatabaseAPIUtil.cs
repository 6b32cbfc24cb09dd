/*
 * Maps DatabaseAPI members to resource strings using keys built from a type prefix and the member
 * name, and lists every member with its localized label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class DatabaseAPIUtil
    {
        public static string GetValue(this DatabaseAPI type)
        {
            // The prefix has no "Type" suffix, unlike the sibling helpers, so keys read
            // namDatabaseAPI_ followed by the member name.
            return ResourceUtil.GetResource(Resource.ResourceManager, "namDatabaseAPI_" + type);
        }

        public static string GetDisplayName(this DatabaseAPI type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblDatabaseAPI_" + type);
        }

        public static List<KeyValuePair<String, DatabaseAPI>> GetKVPs()
        {
            return EnumUtil.GetAll<DatabaseAPI>().Select(entry => new KeyValuePair<String, DatabaseAPI>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
