/*
 * Looks up a table type's display name and tooltip from resources, using keys built from
 * "lblTableType_" or "tipTableType_" plus the enum value's name.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.Table
{
	public static class TableTypeUtil
	{
		public static string GetDisplayName(this TableType type)
		{
			return ResourceUtil.GetResource(Resource.ResourceManager, "lblTableType_" + type.ToString());
		}

		public static string GetToolTip(this TableType type)
		{
			return ResourceUtil.GetResource(Resource.ResourceManager, "tipTableType_" + type.ToString());
		}
	}
}
