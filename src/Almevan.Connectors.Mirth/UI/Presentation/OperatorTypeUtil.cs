/*
 * Resolves OperatorType members to three resource strings, each keyed by a prefix plus the member
 * name: "nam" for the value, "lbl" for the label and "cod" for a script form. GetKVPs pairs the
 * labels with their members for UI lists.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class OperatorTypeUtil
    {
        public static string GetValue(this OperatorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namOperatorType_" + type);
        }

        public static string GetDisplayName(this OperatorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblOperatorType_" + type);
        }

        /// <summary>
        /// Uses the same member-name key scheme as the other lookups, under the "codOperatorType_"
        /// prefix.
        /// </summary>
        public static string GetScriptValue(this OperatorType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "codOperatorType_" + type);
        }

        public static List<KeyValuePair<string, OperatorType>> GetKVPs()
        {
            return EnumUtil.GetAll<OperatorType>().Select(entry => new KeyValuePair<string, OperatorType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
