/*
 * Extension helpers that turn four enums into localized text and pick lists, all in the same
 * pattern. GetValue and GetDisplayName build a resource key from a fixed prefix, the enum type
 * name and the member's ToString() name, then look it up in the shared Resource manager. GetKVPs
 * enumerates every member and pairs it with its display name. A member added to any of these enums
 * therefore needs both its "nam" and "lbl" resource entries.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    using System.Collections.Generic;
    using System.Linq;
    using Almevan.Shared.Util;
    using Almevan.Connectors.Iguana.UI.Presentation.Resources;

    public static class AckErrorHandlingTypeUtil
    {
        /// <summary>
        /// The key is "namAckErrorHandlingType_" plus the member name, so a member named X resolves
        /// the key "namAckErrorHandlingType_X".
        /// </summary>
        public static string GetValue(this AckErrorHandlingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namAckErrorHandlingType_" + type.ToString());
        }

        /// <summary>
        /// Same lookup with the "lbl" prefix; this text is what GetKVPs uses as each pair's key.
        /// </summary>
        public static string GetDisplayName(this AckErrorHandlingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblAckErrorHandlingType_" + type.ToString());
        }

        /// <summary>
        /// Builds one pair per member, in the order EnumUtil.GetAll yields them; being a List, it
        /// keeps both entries if two members share a label.
        /// </summary>
        public static List<KeyValuePair<string, AckErrorHandlingType>> GetKVPs()
        {
            return EnumUtil.GetAll<AckErrorHandlingType>().Select(entry => new KeyValuePair<string, AckErrorHandlingType>(entry.GetDisplayName(), entry)).ToList();
        }
    }

    public static class AckStyleTypeUtil
    {
        /// <summary>
        /// Same scheme as AckErrorHandlingTypeUtil, with "namAckStyleType_" as the key prefix.
        /// </summary>
        public static string GetValue(this AckStyleType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namAckStyleType_" + type.ToString());
        }

        public static string GetDisplayName(this AckStyleType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblAckStyleType_" + type.ToString());
        }

        public static List<KeyValuePair<string, AckStyleType>> GetKVPs()
        {
            return EnumUtil.GetAll<AckStyleType>().Select(entry => new KeyValuePair<string, AckStyleType>(entry.GetDisplayName(), entry)).ToList();
        }
    }

    public static class AckVerificationTypeUtil
    {
        /// <summary>
        /// Same scheme, keyed by "namAckVerificationType_" plus the member name.
        /// </summary>
        public static string GetValue(this AckVerificationType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namAckVerificationType_" + type.ToString());
        }

        public static string GetDisplayName(this AckVerificationType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblAckVerificationType_" + type.ToString());
        }

        public static List<KeyValuePair<string, AckVerificationType>> GetKVPs()
        {
            return EnumUtil.GetAll<AckVerificationType>().Select(entry => new KeyValuePair<string, AckVerificationType>(entry.GetDisplayName(), entry)).ToList();
        }
    }

    public static class ActionAfterDownloadTypeUtil
    {
        /// <summary>
        /// Same scheme, keyed by "namActionAfterDownloadType_" plus the member name.
        /// </summary>
        public static string GetValue(this ActionAfterDownloadType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namActionAfterDownloadType_" + type.ToString());
        }

        public static string GetDisplayName(this ActionAfterDownloadType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblActionAfterDownloadType_" + type.ToString());
        }

        public static List<KeyValuePair<string, ActionAfterDownloadType>> GetKVPs()
        {
            return EnumUtil.GetAll<ActionAfterDownloadType>().Select(entry => new KeyValuePair<string, ActionAfterDownloadType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
