using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Display names of the CustomControlType values (custom template editor).
    /// </summary>
    public static class CustomControlTypeUtil
    {
        public static string GetDisplayName(this CustomControlType type)
        {
            return Resource.ResourceManager.GetResource("lblCustomControlType_" + type);
        }
    }
}
