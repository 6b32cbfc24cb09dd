/*
 * Turns TransformationModeType values into resource strings keyed by the enum name, nam for the
 * value and lbl for the label, and builds (label, value) pairs.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class TransformationModeTypeUtil
    {
        #region Public Extension Methods

        public static string GetValue(this TransformationModeType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namTransformationModeType_" + type);
        }

        public static string GetDisplayName(this TransformationModeType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblTransformationModeType_" + type);
        }

        public static List<KeyValuePair<string, TransformationModeType>> GetKVPs()
        {
            // Each value EnumUtil.GetAll returns gives one pair, in that order. The list keeps
            // pairs even when their labels match.
            return EnumUtil.GetAll<TransformationModeType>().Select((entry) => new KeyValuePair<string, TransformationModeType>(entry.GetDisplayName(), entry)).ToList();
        }

        #endregion
    }
}
