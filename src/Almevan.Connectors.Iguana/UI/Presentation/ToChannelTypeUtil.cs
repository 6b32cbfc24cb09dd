/*
 * Looks up the value and the label for a ToChannelType in the resources. Each key joins nam or
 * lbl, the type name and the enum name, so renaming a member changes the key it reads.
 */
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class ToChannelTypeUtil
    {
        #region Public Extension Methods

        public static string GetValue(this ToChannelType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namToChannelType_" + type);
        }

        public static string GetDisplayName(this ToChannelType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblToChannelType_" + type);
        }
        #endregion
    }
}
