/*
 * Maps ScriptType members to localized strings by building resource keys from the member name:
 * "namScriptType_" for GetValue and "lblScriptType_" for GetDisplayName. GetKVPs pairs each member
 * from EnumUtil.GetAll with its display name, so a member X is paired with the text under
 * "lblScriptType_X".
 */
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public static class ScriptTypeUtil
	{
		public static string GetValue( this ScriptType type )
		{
			return ResourceUtil.GetResource( Resource.ResourceManager,
											 "namScriptType_" + type.ToString() );
		}

		public static string GetDisplayName( this ScriptType type )
		{
			return ResourceUtil.GetResource( Resource.ResourceManager,
											 "lblScriptType_" + type.ToString() );
		}

		public static List<KeyValuePair<string, ScriptType>> GetKVPs()
		{
			return EnumUtil.GetAll<ScriptType>()
						   .Select( entry => new KeyValuePair<string, ScriptType>( GetDisplayName( entry ), entry ) )
						   .ToList();
		}
	}
}
