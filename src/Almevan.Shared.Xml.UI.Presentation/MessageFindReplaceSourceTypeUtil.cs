/*
 * Turns find-and-replace source types into display-name and value pairs for binding, with each
 * display name read from the resource manager.
 */
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI.Presentation.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Xml.UI.Presentation
{
    public static class MessageFindReplaceSourceTypeUtil
    {
        public static string GetDisplayName(this MessageFindReplaceSourceType type)
        {
            // Concatenating the enum uses its member name, so a member X looks up key
            // lblMessageFindReplaceSourceType_X.
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblMessageFindReplaceSourceType_" + type);
        }

        public static List<KeyValuePair<string, MessageFindReplaceSourceType>> GetKVPs()
        {
            return GetKVPs(EnumUtil.GetAll<MessageFindReplaceSourceType>().ToArray());
        }

        public static List<KeyValuePair<string, MessageFindReplaceSourceType>> GetKVPs(
            params MessageFindReplaceSourceType[] types)
        {
            // Pairs keep the order of the given array, and a duplicated type yields a duplicated
            // pair.
            return types.Select(entry =>
                new KeyValuePair<string, MessageFindReplaceSourceType>(GetDisplayName(entry), entry)
            ).ToList();
        }


        public static List<KeyValuePair<string, MessageFindReplaceSourceType>> GetKVPsExcept(
            params MessageFindReplaceSourceType[] types)
        {
            // Except drops the listed types and any repeats while keeping the order GetAll yields;
            // passing no types returns every type.
            return GetKVPs(EnumUtil.GetAll<MessageFindReplaceSourceType>().Except(types).ToArray());
        }
    }
}
