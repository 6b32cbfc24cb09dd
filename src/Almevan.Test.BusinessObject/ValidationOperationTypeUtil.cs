/*
 * Extension helpers that map ValidationOperationType values to resource strings, one key prefix
 * for display names and one for values. GetKeyValuePairs pairs each enum value from
 * EnumUtil.GetAll with its display name.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Test.BusinessObject
{
    public static class ValidationOperationTypeUtil
    {
        public static string GetDisplayName(this ValidationOperationType type)
        {
            // string.Concat uses the enum member's name, so each member needs a resource key made
            // of this prefix plus that name.
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, string.Concat("lblValidationOperationType_", type));
        }

        public static string GetValue(this ValidationOperationType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, string.Concat("namValidationOperationType_", type));
        }

        public static List<KeyValuePair<string, ValidationOperationType>> GetKeyValuePairs()
        {
            return EnumUtil.GetAll<ValidationOperationType>().Select(entry => new KeyValuePair<string, ValidationOperationType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
