using System;
using System.Collections.Generic;
using Almevan.Shared.Resources;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Display names of <see cref="DateGeneratorReferenceBase"/>.
    /// </summary>
    public static class DateGeneratorReferenceBaseUtil
    {
        #region Public methods

        /// <summary>
        /// Returns the display name of the value (resource "lblDateGeneratorReferenceBase_{value}", else the value name).
        /// </summary>
        public static string GetDisplayName(this DateGeneratorReferenceBase type)
        {
            string displayName = Resource.ResourceManager.GetString("lblDateGeneratorReferenceBase_" + type);
            return !string.IsNullOrEmpty(displayName) ? displayName : type.ToString();
        }

        #endregion
    }
}
