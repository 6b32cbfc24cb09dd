using Almevan.Connectors.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public static class MessageStructureFilterTypeUtil
    {
        public static string GetDisplayName(this MessageStructureFilterType type)
        {
            return ResourceUtil.GetResource(UI.Presentation.Resources.Resource.ResourceManager, "lblMessageStructureFilterType_" + type.ToString());
        }
    }
}
