/*
 * Builds localized labels and label/value pairs for LogDataOrderType members, using resource keys
 * of the form "lblLogDataOrderType_" plus the member name.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;
namespace Almevan.Shared.HL7
{
    public static class LogDataOrderTypeUtil
    {
        public static string GetDisplayName(this LogDataOrderType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblLogDataOrderType_" + type);
        }

        public static List<KeyValuePair<string, LogDataOrderType>> GetKVPs()
        {
            // Passes every member on to the params overload, so both overloads build their labels
            // the same way.
            return GetKVPs(EnumUtil.GetAll<LogDataOrderType>().ToArray());
        }

        public static List<KeyValuePair<string, LogDataOrderType>> GetKVPs(params LogDataOrderType[] dataOrderTypes)
        {
            // Keeps the order of the arguments, and an empty array gives an empty list.
            return dataOrderTypes.Select(entry => new KeyValuePair<string, LogDataOrderType>(GetDisplayName(entry), entry)).ToList();
        }

    }
}
