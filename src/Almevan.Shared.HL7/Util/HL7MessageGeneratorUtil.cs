/*
 * Extension method that picks the first generator registered under a data type name that also
 * satisfies the given predicate. It returns null if none does.
 */
using System;
using System.Linq;

namespace Almevan.Shared.HL7.Util
{
    public static class HL7MessageGeneratorUtil
    {
        public static IDataTypeGenerator FindDataTypeGenerator(this ILookup<string, IDataTypeGenerator> dataTypeGeneratorsLookup, string dataType, Func<IDataTypeGenerator, bool> predicate)
        {
            // An unknown data type returns null here, before the predicate is ever called.
            if (!dataTypeGeneratorsLookup.Contains(dataType))
                return null;

            return dataTypeGeneratorsLookup[dataType].FirstOrDefault(predicate);
        }
    }
}
