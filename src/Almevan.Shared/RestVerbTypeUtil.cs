using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Rest verb type utility.
    /// </summary>
    public static class RestVerbTypeUtil
    {
        #region Static Methods

        /// <summary>
        /// Gets the localized display name of a rest verb type.
        /// </summary>
        /// <param name="type">Rest verb type.</param>
        /// <returns>Localized display name.</returns>
        public static string GetDisplayName(this HttpMethodType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, $"lblHttpMethodType_{type.ToString()}");
        }

        /// <summary>
        /// Gets a list of KeyValuePairs representing all rest verb types.
        /// </summary>
        /// <returns>List of KeyValuePairs with keys representing the localized display name of the rest verb type and 
        /// values representing the corresponding rest verb type.</returns>
        public static List<KeyValuePair<string, HttpMethodType>> GetKVPs()
        {
            return GetKVPs(EnumUtil.GetAll<HttpMethodType>().ToArray());
        }

        /// <summary>
        /// Gets a list of KeyValuePairs representing passed in rest verb types.
        /// </summary>
        /// <param name="restVerbTypes">Rest verb types.</param>
        /// <returns>List of KeyValuePairs with keys representing the localized display name of the rest verb types and 
        /// values representing the corresponding rest verb type.</returns>
        public static List<KeyValuePair<string, HttpMethodType>> GetKVPs(params HttpMethodType[] restVerbTypes)
        {
            return restVerbTypes.Select(entry => new KeyValuePair<string, HttpMethodType>(GetDisplayName(entry), entry)).ToList();
        }
        #endregion
    }
}
