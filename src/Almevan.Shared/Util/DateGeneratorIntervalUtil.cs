using System;
using System.Collections.Generic;
using Almevan.Shared.Resources;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Display names of <see cref="DateGeneratorInterval"/>.
    /// </summary>
    public static class DateGeneratorIntervalUtil
    {
        #region Public methods

        /// <summary>
        /// Returns the display name of the value (resource "lblDateGeneratorInterval_{value}", else the value name).
        /// </summary>
        public static string GetDisplayName(this DateGeneratorInterval type)
        {
            string displayName = Resource.ResourceManager.GetString("lblDateGeneratorInterval_" + type);
            return !string.IsNullOrEmpty(displayName) ? displayName : type.ToString();
        }

        #endregion
    }
}
