/*
 * Maps each ChannelStatusPropertyType to two resource strings, a label and a value, by joining a
 * fixed prefix to the enum's name.
 */
using Almevan.Connectors.Iguana;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class ChannelStatusPropertyTypeExtensions
    {
        #region Public Extension Methods

        public static string GetDisplayName(this ChannelStatusPropertyType type)
        {
            // The enum becomes text through its name, so (ChannelStatusPropertyType)99 with no
            // such member gives lblChannelStatusPropertyType_99, and renaming a member changes its
            // key.
            return  Almevan.Shared.Util.ResourceUtil.GetResource(Almevan.Connectors.Iguana.UI.Presentation.Resources.Resource.ResourceManager, "lblChannelStatusPropertyType_" + type);
        }

        public static string GetValue(this ChannelStatusPropertyType type)
        {
            return Almevan.Shared.Util.ResourceUtil.GetResource(Almevan.Connectors.Iguana.UI.Presentation.Resources.Resource.ResourceManager, "namChannelStatusPropertyType_" + type);
        }

        #endregion
    }
}
