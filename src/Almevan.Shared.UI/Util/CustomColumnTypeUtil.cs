using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Display names of the CustomColumnType values (custom template editor).
    /// </summary>
    public static class CustomColumnTypeUtil
    {
        public static string GetDisplayName(this CustomColumnType type)
        {
            return Resource.ResourceManager.GetResource("lblCustomColumnType_" + type);
        }
    }
}
