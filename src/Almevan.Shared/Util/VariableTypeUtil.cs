using System;
using System.Collections.Generic;
using Almevan.Shared.Resources;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Display names of <see cref="VariableType"/>.
    /// </summary>
    public static class VariableTypeUtil
    {
        #region Public methods

        /// <summary>
        /// Returns the display name of the value (resource "lblVariableType_{value}", else the value name).
        /// </summary>
        public static string GetDisplayName(this VariableType type)
        {
            string displayName = Resource.ResourceManager.GetString("lblVariableType_" + type);
            return !string.IsNullOrEmpty(displayName) ? displayName : type.ToString();
        }

        /// <summary>
        /// Returns the values with their display names.
        /// </summary>
        public static List<KeyValuePair<string, VariableType>> GetKeyValuePairs(VariableType[] types)
        {
            List<KeyValuePair<string, VariableType>> result = new List<KeyValuePair<string, VariableType>>();
            foreach (VariableType type in types ?? (VariableType[])Enum.GetValues(typeof(VariableType)))
            {
                result.Add(new KeyValuePair<string, VariableType>(GetDisplayName(type), type));
            }
            return result;
        }

        #endregion
    }
}
