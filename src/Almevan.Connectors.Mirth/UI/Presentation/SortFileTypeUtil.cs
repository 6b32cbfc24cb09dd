/*
 * Maps SortFileType members to localized strings by building resource keys from the member name:
 * "namSortFileType_" for GetValue and "lblSortFileType_" for GetDisplayName. GetKVPs pairs each
 * member from EnumUtil.GetAll with its display name, so a member X is paired with the text under
 * "lblSortFileType_X".
 */
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public static class SortFileTypeUtil
	{
		public static string GetValue( this SortFileType type )
		{
			return ResourceUtil.GetResource( Resource.ResourceManager,
											 "namSortFileType_" + type.ToString() );
		}

		public static string GetDisplayName( this SortFileType type )
		{
			return ResourceUtil.GetResource( Resource.ResourceManager,
											 "lblSortFileType_" + type.ToString() );
		}

		public static List<KeyValuePair<string, SortFileType>> GetKVPs()
		{
			return EnumUtil.GetAll<SortFileType>()
						   .Select( entry => new KeyValuePair<string, SortFileType>( GetDisplayName( entry ), entry ) )
						   .ToList();
		}
	}
}
