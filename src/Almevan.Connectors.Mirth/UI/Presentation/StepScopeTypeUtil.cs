/*
 * Maps StepScopeType members to localized strings by building resource keys from the member name:
 * "namStepScopeType_" for GetValue and "lblStepScopeType_" for GetDisplayName. GetKVPs pairs each
 * member from EnumUtil.GetAll with its display name, so a member X is paired with the text under
 * "lblStepScopeType_X".
 */
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public static class StepScopeTypeUtil
	{
		public static string GetValue( this StepScopeType type )
		{
			return ResourceUtil.GetResource( Resource.ResourceManager,
											 "namStepScopeType_" + type.ToString() );
		}

		public static string GetDisplayName( this StepScopeType type )
		{
			return ResourceUtil.GetResource( Resource.ResourceManager,
											 "lblStepScopeType_" + type.ToString() );
		}

		public static List<KeyValuePair<string, StepScopeType>> GetKVPs()
		{
			return EnumUtil.GetAll<StepScopeType>()
						   .Select( entry => new KeyValuePair<string, StepScopeType>( GetDisplayName( entry ), entry ) )
						   .ToList();
		}
	}
}
