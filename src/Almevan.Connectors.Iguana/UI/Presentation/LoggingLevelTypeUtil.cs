/*
 * Looks up LoggingLevelType members in resources for a value string and a display label, and lists
 * every member with its label in EnumUtil.GetAll order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class LoggingLevelTypeUtil
    {
        public static string GetValue(this LoggingLevelType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namLoggingLevelType_" + type);
        }

        public static string GetDisplayName(this LoggingLevelType type)
        {
            // A value cast from a number with no named member would form a key ending in that
            // number instead of a name.
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblLoggingLevelType_" + type);
        }

        public static List<KeyValuePair<String, LoggingLevelType>> GetKVPs()
        {
            return EnumUtil.GetAll<LoggingLevelType>().Select(entry => new KeyValuePair<String, LoggingLevelType>(GetDisplayName(entry), entry)).ToList();    
        }
    }
}
