using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
	/// Utility methods on <see cref="ScriptType"/>
	/// </summary>
	public static class ScriptTypeUtil
    {
        /// <summary>
        /// Value used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetValue(this ScriptType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namScriptType_" + type);
        }
        /// <summary>
        /// The displayable name of the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetDisplayName(this ScriptType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblScriptType_" + type);
        }
        /// <summary>
		/// Build a list of value mapped to their displayable name of the specific element
		/// </summary>
		public static List<KeyValuePair<string, ScriptType>> GetKVPs()
        {
            return EnumUtil.GetAll<ScriptType>()
                           .Select(new Func<ScriptType, KeyValuePair<string, ScriptType>>((entry) => new KeyValuePair<string, ScriptType>(entry.GetDisplayName(), entry)))
                           .ToList();
        }
    }
}
