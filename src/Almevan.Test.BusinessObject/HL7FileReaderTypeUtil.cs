/*
 * Maps HL7FileReaderType values to localized display labels and builds label/value pair lists from
 * them, for all values, for chosen values, or for all but chosen values. Each label comes from a
 * resource key built as lbl, the enum type name, an underscore and the value name. Both
 * list-building overloads that take no chosen values funnel into the params overload, which keeps
 * the order it is given.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Resources;

namespace Almevan.Test.BusinessObject
{
    public static class HL7FileReaderTypeUtil
    {
        public static string GetDisplayName(this HL7FileReaderType type)
        {
            return Resource.ResourceManager.GetResource($"lbl{nameof(HL7FileReaderType)}_{type}");
        }

        public static List<KeyValuePair<string, HL7FileReaderType>> GetKeyValuePairs()
        {
            return GetKeyValuePairs(EnumUtil.GetAll<HL7FileReaderType>().ToArray());
        }

        public static List<KeyValuePair<string, HL7FileReaderType>> GetKeyValuePairs(params HL7FileReaderType[] types)
        {
            return types.Select(entry => new KeyValuePair<string, HL7FileReaderType>(entry.GetDisplayName(), entry)).ToList();
        }

        public static List<KeyValuePair<string, HL7FileReaderType>> GetKeyValuePairsExcept(params HL7FileReaderType[] types)
        {
            // Except yields each remaining value once, in the order GetAll returns them.
            return GetKeyValuePairs(EnumUtil.GetAll<HL7FileReaderType>().Except(types).ToArray());
        }
    }
}
