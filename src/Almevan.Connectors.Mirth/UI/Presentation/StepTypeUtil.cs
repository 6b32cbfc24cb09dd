/*
 * Maps StepType members to localized strings by building resource keys from the member name:
 * "namStepType_" for GetValue and "lblStepType_" for GetDisplayName. GetKVPs pairs each member
 * from EnumUtil.GetAll with its display name, so a member X is paired with the text under
 * "lblStepType_X".
 */
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public static class StepTypeUtil
	{
		public static string GetValue( this StepType type )
		{
			return ResourceUtil.GetResource( Resource.ResourceManager,
											 "namStepType_" + type.ToString() );
		}

		public static string GetDisplayName( this StepType type )
		{
			return ResourceUtil.GetResource( Resource.ResourceManager,
											 "lblStepType_" + type.ToString() );
		}

		public static List<KeyValuePair<string, StepType>> GetKVPs()
		{
			return EnumUtil.GetAll<StepType>()
						   .Select( entry => new KeyValuePair<string, StepType>( GetDisplayName( entry ), entry ) )
						   .ToList();
		}
	}
}
